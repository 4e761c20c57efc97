using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Welnolin.Base.Dispatcher.DB;

namespace Welnolin.Base.Dispatcher.DB.Migrations
{
    [DbContext(typeof(MetersDispatcherContext))]
    [Migration("20201208040056_new_columns")]
    public partial class new_columns : Migration
    {
    }
}
