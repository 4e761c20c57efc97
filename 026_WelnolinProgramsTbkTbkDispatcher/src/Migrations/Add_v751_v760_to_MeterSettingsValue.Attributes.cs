#pragma warning disable CS8981

using Welnolin.Programs.Dispatcher.DB;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    [DbContext(typeof(TbkDispatcherContext))]
    [Migration("20260707111241_Add_v751_v760_to_MeterSettingsValue")]
    public partial class Add_v751_v760_to_MeterSettingsValue : Migration
    {
    }
}
