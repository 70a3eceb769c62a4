/*
 * Adds to IRepository overloads of each CRUD call that take a caller-supplied IDbConnection.
 */
using System.Collections.Generic;
using System.Data;
using ServiceStack.Model;

namespace RALLAVIA.Common.Interfaces
{
	public interface IDbRepository<T> : IRepository<T> where T: IHasId<int>, new()
	{
		T GetById(int id, IDbConnection db);
		List<T> GetAll(IDbConnection db);
		T Insert(T entity, IDbConnection db);
		T Update(T entity, IDbConnection db);
		void Delete(T entity, IDbConnection db);
		void Delete(int id, IDbConnection db);
	}
}
