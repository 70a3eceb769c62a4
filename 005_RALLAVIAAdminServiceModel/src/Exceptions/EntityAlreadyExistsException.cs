/*
 * Builds the message from the entity name, a fixed text, and then the caller's free-form
 * description of the ids.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class EntityAlreadyExistsException : Exception
    {
        public EntityAlreadyExistsException(string entityName, string idsDescription)
            : base(entityName + " already exists for " + idsDescription)
        {
        }
    }
}
