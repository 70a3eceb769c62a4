/*
 * Base class for the services. It supplies a logger per concrete type, client IP detection from
 * proxy headers, flash messages kept in the session bag, typed access to the current UserSession
 * and customer id, and helpers that end the response with a redirect or a 404. GetIPFromRequest
 * walks a fixed, ordered list of headers and returns the first valid IPv4 or IPv6 address, falling
 * back to the request's host address.
 */
using RALLAVIA.Common.ServiceModel;
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using ServiceStack;
using RALLAVIA.Common.Interfaces;
using ServiceStack.Logging;
using ServiceStack.Web;

namespace RALLAVIA.Common.Services
{
    public class BaseService : ServiceStack.Service
    {
        protected ILog logger;

        public BaseService()
        {
            // GetType returns the runtime subclass, so log entries carry the concrete service's
            // name.
            logger = LogManager.GetLogger(this.GetType());
        }

        /// <summary>
        /// The order sets priority, because the first header holding a valid address wins. Only
        /// X-Forwarded-For is split on commas, since it can list several addresses.
        /// </summary>
        private readonly HeaderItem[] HeaderItems = new HeaderItem[]{
            new HeaderItem("X-Forwarded-For", true),
            new HeaderItem("X-Forwarded", false),
            new HeaderItem("Client-IP", false),
            new HeaderItem("X-Cluster-Client-IP", false),
            new HeaderItem("Forwarded-For", false),
            new HeaderItem("Forwarded", false),
            new HeaderItem("Via", false),
            new HeaderItem("REMOTE_ADDR", false)
        };


        private sealed class HeaderItem
        {
            public readonly string Key;
            public readonly bool Split;

            public HeaderItem(string key, bool split)
            {
                Key = key;
                Split = split;
            }
        }

        /// <summary>
        /// Only text that parses as IPv4 or IPv6 after trimming passes; null or blank input gives
        /// false.
        /// </summary>
        private bool IsValidIP(string ip)
        {
            ip = ip == null ? string.Empty : ip.Trim();
            IPAddress parsedIp;

            if (ip.Length == 0 ||
                !(IPAddress.TryParse(ip, out parsedIp) &&
                (parsedIp.AddressFamily == AddressFamily.InterNetwork ||
                 parsedIp.AddressFamily == AddressFamily.InterNetworkV6))
                )
            {
                return false;
            }
            return true;
        }

        public string GetIPFromRequest(IRequest request)
        {
            foreach (HeaderItem item in HeaderItems)
            {
                string header = request.Headers[item.Key];

                if (string.IsNullOrEmpty(header))
                {
                    continue;
                }

                if (item.Split)
                {
                    foreach (string s in header.Split(','))
                        if (IsValidIP(s))
                            return s;
                }
                else
                {
                    if (IsValidIP(header))
                        return header;
                }
            }
            return request.UserHostAddress;  // possibly worst case, proxy on loopback and remote..
        }

        public IJsonBackendServiceClient GetJsonClient()
        {
            return HostContext.Resolve<IJsonBackendServiceClient>();
        }

        /// <summary>
        /// HasMessage flags that a message is waiting; if the session bag cannot be written, the
        /// message is dropped without an error.
        /// </summary>
        public void SetSuccessMessage(string MessageHtml)
        {
            try
            {
                SessionBag.Set("MessageSuccess", MessageHtml);
                SessionBag.Set("HasMessage", true);
            }
            catch
            {
                //unable to set the session, do nothing
            }
        }

        public void SetAlertMessage(string MessageHtml)
        {
            try
            {
                SessionBag.Set("MessageAlert", MessageHtml);
                SessionBag.Set("HasMessage", true);
            }
            catch 
            {
                //unable to set the session, do nothing
            }
        }

        /// <summary>
        /// Casts the current session to UserSession on every access.
        /// </summary>
        public UserSession Session
        {
            get
            {
                return this.SessionAs<UserSession>();
            }
        }

        /// <summary>
        /// Null when signed out; otherwise UserAuthId converted to an int.
        /// </summary>
        public int? IdCustomer
        {
            get
            {
                if (!Session.IsAuthenticated)
                    return null;
                else
                    return Convert.ToInt32(Session.UserAuthId);
            }
        }

        public static Double DateTimeToUnixTimestamp(DateTime dateTime)
        {
            // The epoch is converted to local time, so dateTime is measured as local time;
            // fractional seconds are kept.
            return (dateTime - new DateTime(1970, 1, 1).ToLocalTime()).TotalSeconds;
        }

        public object Redirect(string relativePath)
        {
            // The response is ended here with status 302 and a Location header, so nothing the
            // handler returns afterwards is written.
            base.Response.StatusCode = 302;
            base.Response.AddHeader("Location", relativePath);

            base.Response.EndRequest(skipHeaders: false);

            return null;
        }

        public object RedirectNotfound()
        {
            base.Response.StatusCode = 404;
            base.Response.EndRequest(skipHeaders: false);
            return null;
        }
    }
}
