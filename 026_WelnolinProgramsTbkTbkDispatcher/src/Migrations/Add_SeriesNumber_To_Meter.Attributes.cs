using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    [DbContext(typeof(TbkDispatcherContext))]
    [Migration("20260416090450_Add_SeriesNumber_To_Meter")]
    public partial class Add_SeriesNumber_To_Meter : Migration
    {
    }
}
