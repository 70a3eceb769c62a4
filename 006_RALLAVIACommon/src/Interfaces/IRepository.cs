/*
 * CRUD contract for entities with an integer id and a parameterless constructor; Delete takes
 * either an entity or an id.
 */
using System.Collections.Generic;
using ServiceStack.Model;

namespace RALLAVIA.Common.Interfaces
{
	public interface IRepository<T> where T: IHasId<int>, new()
	{
		T GetById(int id);
		List<T> GetAll();
		T Insert(T entity);
		T Update(T entity);
		void Delete(T entity);
		void Delete(int id);
	}
}
