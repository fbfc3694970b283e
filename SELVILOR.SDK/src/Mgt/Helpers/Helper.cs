/*
 * Turns SDK delivery-destination models into internal items and flat name/value lists, and turns
 * raw JSON API replies into ApiResult objects. ToDeliveryDesinationItem uses DeliveryType to pick
 * the concrete destination class and its converter. ConvertDeliveryDestinationItemToNameValuePair
 * flattens an internal item into keyed entries, using the same groups of DeliveryType values. The
 * ProcessResults overloads and ProcessResultList deserialize the reply envelope and copy Success,
 * ErrorString and InfoString, optionally mapping the payload through a caller-supplied function.
 * The class has no fields, so calls share no state and need no particular order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Models;

namespace SELVILOR.SDK.Mgt.Helpers
{
    public static class Helper
    {
        /// <summary>
        /// The item must not be null, and its runtime type must match its DeliveryType: the cast in
        /// each case throws InvalidCastException otherwise, for example an Email_Default_ item that
        /// is not an EmailDeliveryDestinationItem.
        /// </summary>
        public static List<Models.Internal.NameValueItem> ConvertDeliveryDestinationItemToNameValuePair(Models.Internal.BaseDeliveryDestinationItem item)
        {
            // Every list starts with these three entries; the key "GimmickType" carries
            // DeliveryContentType, and values come from ToString, so enum members appear by name.
            List<Models.Internal.NameValueItem> items = new List<Models.Internal.NameValueItem>()
            {
                new Models.Internal.NameValueItem("DeliveryDestinationId", item.Id.ToString()),
                new Models.Internal.NameValueItem("DeliveryType", item.DeliveryType.ToString()),
                new Models.Internal.NameValueItem("GimmickType", item.DeliveryContentType.ToString())
                
            };

            // There is no default case, so a DeliveryType not listed below keeps only the three
            // base entries.
            switch (item.DeliveryType)
            {
                case Models.DeliveryMethodType.Email_Default_:
                {
                    Models.Internal.EmailDeliveryDestinationItem i = (Models.Internal.EmailDeliveryDestinationItem)item;

                    // Each recipient list restarts its index at 0, so two Cc and one To address
                    // give keys "Cc.0", "Cc.1", "To.0"; Cc, Bcc and To must be non-null or foreach
                    // throws.
                    int index = 0;
                    foreach (var cc in i.Cc)
                    {
                        items.Add(new Models.Internal.NameValueItem("Cc." + index.ToString(), cc));
                        index++;
                    }

                    index = 0;
                    foreach (var bcc in i.Bcc)
                    {
                        items.Add(new Models.Internal.NameValueItem("Bcc." + index.ToString(), bcc));
                        index++;
                    }

                    index = 0;
                    foreach (var to in i.To)
                    {
                        items.Add(new Models.Internal.NameValueItem("To." + index.ToString(), to));
                        index++;
                    }

                    // Email adds both the template file name and the name without extension, plus
                    // UseSSOLink rendered by ToString.
                    items.Add(new Models.Internal.NameValueItem("FileName_TemplateOnly", i.FileName_TemplateOnly));
                    items.Add(new Models.Internal.NameValueItem("FileName_NoExt", i.FileName_NoExt));
                    items.Add(new Models.Internal.NameValueItem("UseSSOLink", i.UseSSOLink.ToString()));

                    break;
                }

                // All four FTP variants share one cast and one key set.
                case Models.DeliveryMethodType.Ftp_Internal_:
                case Models.DeliveryMethodType.Ftp_External_:
                case Models.DeliveryMethodType.Ftp_SecureFtp_:
                case Models.DeliveryMethodType.Ftp_FtpOverSsh_:
                    {
                        Models.Internal.FtpDeliveryDestinationItem i = (Models.Internal.FtpDeliveryDestinationItem)item;


                        items.Add(new Models.Internal.NameValueItem("FileName_TemplateOnly", i.FileName_TemplateOnly));
                        items.Add(new Models.Internal.NameValueItem("FileName_NoExt", i.FileName_NoExt));
                        

                        items.Add(new Models.Internal.NameValueItem("Password", i.Password));
                        // The key is spelled "Username" although the property is UserName;
                        // consumers see the key string.
                        items.Add(new Models.Internal.NameValueItem("Username", i.UserName));
                        // Port is rendered with ToString, so readers of the list must parse it
                        // back if they need a number.
                        items.Add(new Models.Internal.NameValueItem("Port", i.Port.ToString()));
                        items.Add(new Models.Internal.NameValueItem("SubFolder", i.SubFolder));
                        
                            
                        items.Add(new Models.Internal.NameValueItem("ServerName", i.ServerName));
                        items.Add(new Models.Internal.NameValueItem("InternalPath", i.InternalPath));

                        break;
                    }

                // The three plain HTTP variants add a single "Url" entry, taken from ToUrlString
                // rather than from a stored property.
                case Models.DeliveryMethodType.Http_:
                case Models.DeliveryMethodType.Http_Default_:
                case Models.DeliveryMethodType.Http_WebHook_:
                    {
                        Models.Internal.HttpDeliveryDestinationItem i = (Models.Internal.HttpDeliveryDestinationItem)item;

                        items.Add(new Models.Internal.NameValueItem("Url", i.ToUrlString()));
                        break;
                    }

                case Models.DeliveryMethodType.Http_Upload_:
                    {
                        Models.Internal.UploadDeliveryDestinationItem i = (Models.Internal.UploadDeliveryDestinationItem)item;

                        // Upload records both the URL template and the resolved Url, together with
                        // the HTTP method name and content type.
                        items.Add(new Models.Internal.NameValueItem("UrlTemplate", i.Url_TemplateOnly));
                        items.Add(new Models.Internal.NameValueItem("HttpMethod", i.Method.ToString()));
                        items.Add(new Models.Internal.NameValueItem("Url", i.Url));
                        items.Add(new Models.Internal.NameValueItem("ContentType", i.ContentType));

                        items.Add(new Models.Internal.NameValueItem("FileName_TemplateOnly", i.FileName_TemplateOnly));
                        items.Add(new Models.Internal.NameValueItem("FileName_NoExt", i.FileName_NoExt));

                        // Each header becomes "Header.<name>", e.g. a header named Accept gives
                        // "Header.Accept". Two headers with the same name produce duplicate keys,
                        // which are not merged here.
                        foreach(var h in i.Headers)
                        {
                            items.Add(new Models.Internal.NameValueItem(string.Format("Header.{0}", h.Item1), h.Item2));
                        }

                        break;
                    }
                case Models.DeliveryMethodType.Http_BoxUpload_:
                    {
                        Models.Internal.BoxDeliveryDestinationItem i = (Models.Internal.BoxDeliveryDestinationItem)item;

                        items.Add(new Models.Internal.NameValueItem("FileName_TemplateOnly", i.FileName_TemplateOnly));
                        // Box uses FileName_Final where the other file-based types use
                        // FileName_NoExt.
                        items.Add(new Models.Internal.NameValueItem("FileName_Final", i.FileName_Final));
                        items.Add(new Models.Internal.NameValueItem("BoxFolderId", i.BoxFolderId)); 

                        break;
                    }

                // Print adds nothing beyond the three base entries.
                case Models.DeliveryMethodType.Print_Default_:
                    break;

            }

            // Order is the base entries, then the type-specific entries in the order added above.
            return items;
        }

        /// <summary>
        /// Dispatches on DeliveryType with the same groupings as the switch above; a destination
        /// whose runtime type does not match its DeliveryType throws InvalidCastException at the
        /// cast.
        /// </summary>
        public static Models.Internal.BaseDeliveryDestinationItem ToDeliveryDesinationItem(this Models.BaseDeliveryDestination destination)
        {
            switch (destination.DeliveryType)
            {
                case Models.DeliveryMethodType.Email_Default_:
                    {
                        var i = (Models.EmailDeliveryDestination)destination;
                        return i.ToEmailDeliveryDestinationItem();
               }
                case Models.DeliveryMethodType.Ftp_Internal_:
                case Models.DeliveryMethodType.Ftp_External_:
                case Models.DeliveryMethodType.Ftp_SecureFtp_:
                case Models.DeliveryMethodType.Ftp_FtpOverSsh_:
                    {
                       var i = (Models.FtpDeliveryDestination)destination;
                        return i.ToFtpDeliveryDestinationItem();
                    }
                case Models.DeliveryMethodType.Http_:
                case Models.DeliveryMethodType.Http_Default_:
                case Models.DeliveryMethodType.Http_WebHook_:
                    {
                        var i = (Models.HttpDeliveryDestination)destination;
                        return i.ToHttpDeliveryDestinationItem();
                         
                    }
                case Models.DeliveryMethodType.Http_Upload_:
                    {
                        var i = (Models.UploadDeliveryDestination)destination;
                        return i.ToUploadDeliveryDestinationItem();
                    }

                case Models.DeliveryMethodType.Http_BoxUpload_:
                    {
                        var i = (Models.BoxDeliveryDestination)destination;
                        return i.ToBoxDeliveryDestinationItem();
                    }
                

                // Print_Default_ and any DeliveryType without its own case fall through to the
                // base destination's own ToDeliveryDestinationItem.
                case Models.DeliveryMethodType.Print_Default_:
                default:
                    return destination.ToDeliveryDestinationItem();
            }
        }

        /// <summary>
        /// A null dictionary throws at dict.Count; an empty one gives an empty list; entries follow
        /// the dictionary's enumeration order.
        /// </summary>
        public static List<Models.Internal.NameValueItem> ToNameValueItems(this Dictionary<string, string> dict)
        {
            // Capacity is preset to Count because exactly one item is added per entry.
            List<Models.Internal.NameValueItem> retVal = new List<Models.Internal.NameValueItem>(dict.Count);

            foreach(var i in dict)
            {
                retVal.Add(new Models.Internal.NameValueItem(i.Key, i.Value));
            }

            return retVal;
        }

        /// <summary>
        /// Like the overloads below, an unreadable reply gives a failed result.
        /// </summary>
        public static Models.ApiResult<T> ProcessResults<T>(this string rawResult)
        {
            // Convert the raw result to our Models.ApiResult_Internal
            // We need to do it as an internal type, since the Result thats serialized by the API is an
            // Internal.ApiResult
            // Example:
            /* {
             * "Success":true,
             * "ErrorString":"",
             * "InfoString":null
             * "Result":
             *                            {
                                            "Success":true,
                                            "ErrorString":"",
                                            "InfoString":"",
                                            "Result":"80eafd87-f1b2-497b-861c-0415f3d87c9b"
                                        }
             * }
             */


            Models.ApiResult<T> deserializedResult = SELVILOR.SDK.Common.JSONSerializerHelper.Deserialize<Models.ApiResult<T>>(rawResult, true);
            // A null from the deserializer becomes a failed result with a fixed message and
            // default(T), which is null for reference types and 0 for int.
            if (deserializedResult == null)
            {
                return new Models.ApiResult<T>(false, "An error has occured", default(T));
            }
            Models.ApiResult<T> retVal = new Models.ApiResult<T>();
            // On success ErrorString is forced to "" and InfoString is not copied, so it keeps
            // whatever the parameterless constructor sets.
            if (deserializedResult.Success)
            {
                retVal.Success = true;
                retVal.ErrorString = "";
                retVal.Result = deserializedResult.Result;
            }
            else
            {
                // Example: {"Success":false,"ErrorString":"x","InfoString":"y"} yields Success
                // false, ErrorString "x", InfoString "y" and Result default(T), whatever Result
                // the reply held.
                retVal.Success = false;
                retVal.ErrorString = deserializedResult.ErrorString;
                retVal.InfoString = deserializedResult.InfoString;
                retVal.Result = default(T);
            }

            return retVal;
        }

        /// <summary>
        /// Same envelope handling as the overload above, but the payload is deserialized as
        /// InternalModelType and mapped to ResultType by transformFunction, which is only called on
        /// success.
        /// </summary>
        public static Models.ApiResult<ResultType> ProcessResults<ResultType, InternalModelType>(this string rawResult, Func<InternalModelType, ResultType> transformFunction)
        {
            // Convert the raw result to our Models.ApiResult_Internal
            // We need to do it as an internal type, since the Result thats serialized by the API is an
            // Internal.ApiResult
            // Example:
            /* {
             * "Success":true,
             * "ErrorString":"",
             * "InfoString":null
             * "Result":
             *                            {
                                            "Success":true,
                                            "ErrorString":"",
                                            "InfoString":"",
                                            "Result":"80eafd87-f1b2-497b-861c-0415f3d87c9b"
                                        }
             * }
             */


            // Deserialize the friggen thing

            var deserializedResult = SELVILOR.SDK.Common.JSONSerializerHelper.Deserialize<Models.ApiResult<InternalModelType>>(rawResult, true);

            // Same fixed failure message as the single-type overload, with default(ResultType) as
            // the result.
            if(deserializedResult == null)
            {
                // An error has occurred
                return new Models.ApiResult<ResultType>(false, "An error has occured", default(ResultType));
            }


            // Transform the Actual_Result, if it is not null, to and ExternalModel

            Models.ApiResult<ResultType> retVal = new Models.ApiResult<ResultType>();

            if (deserializedResult.Success)
            {
                retVal.Success = true;
                retVal.ErrorString = "";
                // The transform receives Result even when it is null, so it must accept
                // default(InternalModelType); any exception it throws propagates to the caller.
                retVal.Result = transformFunction(deserializedResult.Result);
            }
            else
            {
                retVal.Success = false;
                retVal.ErrorString = deserializedResult.ErrorString;
                retVal.InfoString = deserializedResult.InfoString;
                // On failure the transform is skipped and the result is default(ResultType).
                retVal.Result = default(ResultType);
            }

            return retVal;
        }

        /// <summary>
        /// List form of the transforming overload: the reply's Result is read as a list of
        /// TInternal and each element is mapped to TExternal.
        /// </summary>
        public static Models.ApiResult<List<TExternal>> ProcessResultList<TExternal, TInternal>(this string rawResult, Func<TInternal, TExternal> transformFunction)
        {
            // Convert the raw result to our Models.ApiResult_Internal
            // We need to do it as an internal type, since the Result thats serialized by the API is an
            // Internal.ApiResult
            // Example:
            /* {
             * "Success":true,
             * "ErrorString":"",
             * "InfoString":null
             * "Result":
             *                            {
                                            "Success":true,
                                            "ErrorString":"",
                                            "InfoString":"",
                                            "Result":"80eafd87-f1b2-497b-861c-0415f3d87c9b"
                                        }
             * }
             */


            // Deserialize the friggen thing

            var deserializedResult =  SELVILOR.SDK.Common.JSONSerializerHelper.Deserialize<Models.ApiResult<List<TInternal>>>(rawResult, true);

            // The message here differs from the other overloads, and the result is null rather
            // than default.
            if(deserializedResult == null)
            {
                // An error has occurred
                return new Models.ApiResult<List<TExternal>>(false, "An deserialization error has occurred", null);
            }


            // Transform the Actual_Result, if it is not null, to and ExternalModel

            Models.ApiResult<List<TExternal>> retVal = new Models.ApiResult<List<TExternal>>();

            if (deserializedResult.Success)
            {
                retVal.Success = true;
                retVal.ErrorString = "";
                // The null-conditional keeps a missing list as null rather than empty; [a, b]
                // becomes [f(a), f(b)] in the same order, and ToList runs the transform
                // immediately, so its exceptions surface here.
                retVal.Result = deserializedResult.Result?.Select(x => transformFunction(x)).ToList();
            }
            else
            {
                retVal.Success = false;
                retVal.ErrorString = deserializedResult.ErrorString;
                retVal.InfoString = deserializedResult.InfoString;
                // A failed reply always yields a null list, even if the reply carried one.
                retVal.Result = null;
            }

            return retVal;
        }
    }




}
