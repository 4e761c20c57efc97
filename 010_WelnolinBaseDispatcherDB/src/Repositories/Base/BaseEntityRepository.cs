/*
 * Generic create, read, update and delete for any BaseEntity type. Each public call except
 * SaveAll2 opens its own context from the factory and disposes it on return, so entities read here
 * come back detached. A later save attaches them to a fresh context and picks insert or update by
 * whether Id is still 0. SaveAll2 instead works in a context the caller owns, so a lookup and the
 * save can share one context.
 */
using System.Collections.Generic;
using System.Linq;
using Welnolin.Base.Dispatcher.Entities.Base;

namespace Welnolin.Base.Dispatcher.DB.Repositories.Base
{
    /// <typeparam name="TEntity">Тип стости</typeparam>
    public class BaseEntityRepository<TEntity> where TEntity : BaseEntity
    {
        /// <summary>
        /// Kept for subclasses, which open their own contexts from it for custom queries.
        /// </summary>
        protected MetersDispatcherContextFactory _metersDispatcherContextFactory;

        public BaseEntityRepository(MetersDispatcherContextFactory metersDispatcherContextFactory)
        {
            _metersDispatcherContextFactory = metersDispatcherContextFactory;
        }

        public List<TEntity> FindAll()
        {
            using var db = _metersDispatcherContextFactory.CreateInstance();
            return db.Set<TEntity>().Select(x => x).ToList();
        }

        /// <summary>
        /// SingleOrDefault gives null when no row has this id, and throws if more than one does.
        /// </summary>
        public TEntity FindById(long id)
        {
            using var db = _metersDispatcherContextFactory.CreateInstance();
            return db.Set<TEntity>().SingleOrDefault(x => x.Id == id);
        }

        public TEntity Save(TEntity entity)
        {
            using var db = _metersDispatcherContextFactory.CreateInstance();
            // An Id of 0 marks a row never stored, so it becomes an insert; any other Id becomes
            // an update of all columns of the row with that key.
            db.Entry(entity).State = (entity.Id == 0) ? Microsoft.EntityFrameworkCore.EntityState.Added : Microsoft.EntityFrameworkCore.EntityState.Modified;
            db.SaveChanges();
            return entity;
        }

        public ICollection<TEntity> SaveAll(ICollection<TEntity> entities)
        {
            using var db = _metersDispatcherContextFactory.CreateInstance();
            // Each entity is saved by its own SaveChanges call, so if one fails, the entities
            // before it stay written.
            foreach (var entity in entities)
            {
                db.Entry(entity).State = (entity.Id == 0) ? Microsoft.EntityFrameworkCore.EntityState.Added : Microsoft.EntityFrameworkCore.EntityState.Modified;
                db.SaveChanges();
            }
            return entities;
        }

        public ICollection<TEntity> SaveAll2(MetersDispatcherContext db, ICollection<TEntity> entities)
        {
            foreach (var entity in entities)
            {
                try
                {
                    // Only the entity itself is tracked, as in SaveAll: AddRange/UpdateRange would
                    // also mark a referenced Meter Added or Modified and write it.
                    db.Entry(entity).State = (entity.Id == 0) ? Microsoft.EntityFrameworkCore.EntityState.Added : Microsoft.EntityFrameworkCore.EntityState.Modified;

                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
            }
            // One SaveChanges writes every entity; the context stays open, and disposing it is
            // left to the caller.
            db.SaveChanges();
            return entities;
        }

        public void Delete(TEntity entity)
        {
            using var db = _metersDispatcherContextFactory.CreateInstance();
            // Only the key is needed to delete: the entity is attached as Deleted without being
            // loaded first.
            db.Entry(entity).State = Microsoft.EntityFrameworkCore.EntityState.Deleted;
            db.SaveChanges();
        }

        public void DeleteAll(ICollection<TEntity> entities)
        {
            using var db = _metersDispatcherContextFactory.CreateInstance();
            foreach (var entity in entities)
            {
                db.Entry(entity).State = Microsoft.EntityFrameworkCore.EntityState.Deleted;
                db.SaveChanges();
            }
        }
    }
}
