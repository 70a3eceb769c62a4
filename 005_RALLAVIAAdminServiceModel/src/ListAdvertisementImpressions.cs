/*
 * GET request whose reply is a Dictionary from int to int. MinDate is optional and stays null when
 * it is not sent.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using System;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/impressions/list", "GET")]
    public class ListAdvertisementImpressions : IReturn<Dictionary<int, int>>
    {
        public DateTime? MinDate { get; set; }

    }
}
