using System.Collections.Generic;
using Welnolin.Base.Dispatcher.Entities.Base;

namespace Welnolin.Base.Dispatcher.IRepositories.Base
{
    /// <typeparam name="TEntity">Тип сущности</typeparam>
    public interface IBaseEntityRepository<TEntity> where TEntity : BaseEntity
    {
        List<TEntity> FindAll();

        TEntity FindById(long id);

        TEntity Save(TEntity entity);

        ICollection<TEntity> SaveAll(ICollection<TEntity> entities);

        void DeleteAll(ICollection<TEntity> entities);
    }
}
