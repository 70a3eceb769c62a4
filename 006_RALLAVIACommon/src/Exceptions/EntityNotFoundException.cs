/*
 * Not-found exception with two message forms: by numeric id, as in "Order with id 5 not found", or
 * by string code.
 */
using System;

namespace RALLAVIA.Common.Exceptions
{
    public class EntityNotFoundException : Exception
	{
		public EntityNotFoundException(string entityName, int id)
            : base(string.Format("{0} with id {1} not found", entityName, id))
        {
		}

        public EntityNotFoundException(string entityName, string code)
            : base(string.Format("{0} with code {1} not found", entityName, code))
        {
        }
    }
}
