/*
 * Request and response DTOs for the account's dive logs and messages.
 */
using System;
using System.Collections.Generic;
using LanreVik.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;

namespace LanreVik.ServiceModel
{
    /// <summary>
    /// The filter type is DiveLog, so Where expressions are written against DiveLog, while the
    /// returned items are DiveLogInfo.
    /// </summary>
    [Route("/account/divelogs", "GET")]
    public class AccountDiveLogsRequest : RequestList<DiveLog>, IReturn<ResponseList<DiveLogInfo>>
    {
        public string Culture { get; set; }
        public string SearchValue { get; set; }
        public DateTime? SearchDate{ get; set; }
    }

    [Route("/account/messages", "GET")]
    public class AccountMessagesRequest : IReturn<AccountMessagesResponse>
    {
        /// <summary>
        /// Plain ints, so omitted values bind as 0.
        /// </summary>
        public int Skip { get; set; }
        public int Take { get; set; }
    }
    public class AccountMessagesResponse
    {
        public int TotalCount { get; set; }
        public List<Message> Items { get; set; }
    }
}
