/*
 * Exception whose message names the company id and the custom text code that were looked up.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class CustomTextNotFoundException : Exception
    {
        public CustomTextNotFoundException(int idCompany, string code) : base($"No customtext for company {idCompany} with code {code} found")
        {
        }
    }
}
