/*
 * Exception that bundles FluentValidation failures: it builds its message from the entity name and
 * each failure's ErrorMessage, and keeps the failure list for handlers to inspect.
 */
using ServiceStack.FluentValidation.Results;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class ValidationException : Exception
    {
        public IList<ValidationFailure> ValidationFailures { get; set; }

        public string EntityName { get; set; }

        public ValidationException(string entityName, IList<ValidationFailure> validationFailures)
            : base(GetMessage(entityName, validationFailures))
        {
            ValidationFailures = validationFailures;
        }


        /// <summary>
        /// Joins the messages with a comma and no space, e.g. "User" with failures "a" and "b"
        /// gives "ValidationErrors occurred in User : a,b".
        /// </summary>
        private static string GetMessage(string entityName, IList<ValidationFailure> validationFailures)
        {
            var messages = validationFailures.ToList().ConvertAll(a => a.ErrorMessage);

            return "ValidationErrors occurred in " + entityName + " : " + string.Join(",", messages);
        }
    }
}
