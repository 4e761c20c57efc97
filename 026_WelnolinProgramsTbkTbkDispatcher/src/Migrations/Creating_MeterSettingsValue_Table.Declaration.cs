using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    /// <inheritdoc />
    public partial class Creating_MeterSettingsValue_Table : Migration
    {
    }
}
