using Welnolin.Programs.Tbk.TbkDispatcher.DB;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using TbkDispatcher.DB;

    partial class TbkDispatcherContextModelSnapshot : ModelSnapshot
    {
    }
}
