/*
 * Exception for a missing entity, with one constructor for lookups by numeric id and another for
 * lookups by string code; each builds its own message.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class EntityNotFoundException : Exception
    {
        public EntityNotFoundException(string entityName, int id) : base($"{entityName} with id {id} not found")
        {
        }

        public EntityNotFoundException(string entityName, string code) : base($"{entityName} with code {code} not found")
        {
        }

    }
}
