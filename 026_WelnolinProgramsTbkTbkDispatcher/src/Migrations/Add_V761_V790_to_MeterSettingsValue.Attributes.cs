using Welnolin.Programs.Tbk.TbkDispatcher.DB;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    [DbContext(typeof(TbkDispatcherContext))]
    [Migration("20260803084740_Add_V761_V790_to_MeterSettingsValue")]
    public partial class Add_V761_V790_to_MeterSettingsValue : Migration
    {
    }
}
