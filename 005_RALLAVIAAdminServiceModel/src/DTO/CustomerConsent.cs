/*
 * Consent given by a customer, with the consent type by id and code, a payload string, the date it
 * was given, and the company plus an optional originating company.
 */
using ServiceStack;
using ServiceStack.Model;
using ServiceStack.DataAnnotations;
using System;
using RALLAVIA.Admin.ServiceModel.ReferenceData;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class CustomerConsent : IHasId<int>
    {
        public int Id { get; set; }

        public int IdCustomer { get; set; }

        public int IdConsentType { get; set; }

        public string Payload { get; set; }

        public DateTime GivenDate { get; set; }

        public int? IdCompanyOrigin { get; set; }

        public string ConsentTypeCode { get; set; }

        public int IdCompany { get; set; }
    }
}
