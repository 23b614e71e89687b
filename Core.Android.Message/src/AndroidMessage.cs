/*
 * Fetches contacts, conversations, MMS parts, canonical addresses, SMS and MMS from an HTTP
 * service on the phone at ip, and turns them into IMBSMSChat threads. GetDataFromAndroid fetches
 * each table in two steps: a POST to /query that answers with a result path, then a GET of that
 * path that returns a JSON array. GetMessage first runs FromAndroidReadMessage, which replaces all
 * six list properties. It then runs BuildMessageChat, which reads those lists to group SMS and MMS
 * by thread id and to resolve recipient names. A fetch that fails inside GetDataFromAndroid gives
 * an empty list instead of an exception, so a chat just comes out with fewer messages or names.
 */
using Core.Android.Message.Config;
using Core.Android.Message.Model;
using Core.BasicHttpLib;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Core.Android.Message
{
    public class AndroidMessage
    {

        public string ip { get; set; }
        /// <summary>
        /// FromAndroidReadMessage fills these lists, and they stay null until GetMessage has run
        /// once; the Build methods read them without null checks.
        /// </summary>
        public List<PartModel> PartModels { get; set; }
        public List<CanonicalAddressesModel> CanonicalAddressesModels { get; set; }
        public List<SMSModel> SMSModels { get; set; }
        public List<MMSModel> MMSModels { get; set; }
        public List<ConversationsModel> ConversationsModels { get; set; }
        public List<ContactDataPhoneModel> ContactDataPhoneModels { get; set; }
        public AndroidMessage(string ip)
        {
            this.ip = ip;
        }
        /// <summary>
        /// 读取信息
        /// </summary>
        public List<IMBSMSChat> GetMessage()
        {
            Trace.TraceInformation("Start Query New Message!");
            // Must run before BuildMessageChat, which reads the lists this call fills; each
            // GetMessage call fetches everything again.
            FromAndroidReadMessage();
            return BuildMessageChat();
        }
        private List<IMBSMSChat> BuildMessageChat()
        {
            List<IMBSMSChat> httpThreadsEntities = new List<IMBSMSChat>();
            ConversationsModels.ForEach(conversations =>
            {
                IMBSMSChat httpThreadsEntity = new IMBSMSChat();
                // _id is cast to int, and CId is the key for the duplicate check below.
                httpThreadsEntity.CId = (int)conversations._id;
                // Skips a conversation whose id matches a chat that was already added to the
                // result.
                if (httpThreadsEntities.FirstOrDefault(thread => thread.CId == (int)conversations._id) == null)
                {
                    // SMS are appended before MMS, so SmsMessage is not ordered by date across the
                    // two kinds.
                    BuildSMS(conversations._id, httpThreadsEntity);
                    BuildMMS(conversations._id, httpThreadsEntity);

                    // A chat with neither SMS nor MMS is dropped, whatever message_count the
                    // provider reports.
                    if (httpThreadsEntity.SmsMessage != null && httpThreadsEntity.SmsMessage.Count > 0)
                    {
                        httpThreadsEntity.CMessageCount = conversations.message_count;
                        httpThreadsEntity.CLastName = conversations.snippet == null ? "" : conversations.snippet;
                        // With type -1, CType keeps its default and no recipients are resolved, so
                        // that chat gets no CName or ChatPhone entries.
                        if (conversations.type != -1)
                        {
                            httpThreadsEntity.CType = conversations.type;
                            // Type 1 is handled as a group: every recipient is added, and the
                            // names are joined with ";".
                            if (conversations.type == 1)
                            {
                                BuildRecipientIds(httpThreadsEntity, conversations);

                            }
                            else
                            {
                                //先当作单人会话处理！
                                BuidRecipient(httpThreadsEntity, conversations);
                            }
                        }
                        // CDate comes from the conversation row, not from the newest message.
                        httpThreadsEntity.CDate = conversations.date;
                        httpThreadsEntities.Add(httpThreadsEntity);
                    }
                }
            });
            Trace.TraceInformation($"Build Chat End!Count:{httpThreadsEntities.Count}!");
            return httpThreadsEntities;
        }

        /// <summary>
        /// Resolves recipients of a non-group chat. recipient_ids holds canonical address ids
        /// separated by spaces, so "3 7" becomes [3, 7]; when it is empty, the conversation's own
        /// _id is looked up instead. For each id, the first matching canonical address is added to
        /// ChatPhone and becomes CName, and a matching contact's display_name then replaces it.
        /// With several ids, the last one decides CName.
        /// </summary>
        private void BuidRecipient(IMBSMSChat httpThreadsEntity, ConversationsModel conversations)
        {
            long[] conversations_recipient_ids = { conversations._id };
            // A null recipient_ids, or a token that long.Parse rejects, throws before the try
            // block, so that exception reaches the caller.
            if (conversations.recipient_ids.Length > 0)
            {
                var address_ids = conversations.recipient_ids.Split(' ');
                conversations_recipient_ids = new long[address_ids.Length];
                for (int i = 0; i < address_ids.Length; i++)
                {
                    conversations_recipient_ids[i] = long.Parse(address_ids[i]);
                }
            }
            try
            {
                foreach (var recipient in conversations_recipient_ids)
                {
                    var addresses = CanonicalAddressesModels.FindAll(canonicalAddress => canonicalAddress._id == recipient);
                    if (addresses != null && addresses.Count > 0)
                    {
                        var address = addresses.First().address;
                        httpThreadsEntity.ChatPhone.Add(new IMBSMSChat.Types.ChatPhone { PhoneName = address });
                        if (!string.IsNullOrEmpty(address))
                        {
                            httpThreadsEntity.CName = address;
                        }
                        // Contacts are matched on the last 7 characters of the number, e.g.
                        // "+8613812345678" becomes "2345678", so a different country-code prefix
                        // in data1 still matches; the first contact whose data1 contains that tail
                        // wins.
                        if (!string.IsNullOrEmpty(address) && address.Length > 7)
                        {
                            address = address.Substring(address.Length - 7);
                        }
                        var cName = ContactDataPhoneModels.FirstOrDefault(contact => contact.data1.Contains(address))?.display_name;
                        if (!string.IsNullOrEmpty(cName))
                        {
                            httpThreadsEntity.CName = cName;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception during lookup, such as a contact row with null data1, skips the
                // remaining recipients and is only logged.
                Trace.TraceError(e.Message);
            }
        }

        /// <summary>
        /// Resolves recipients of a group chat. Unlike BuidRecipient, it uses every canonical
        /// address with a matching id and has no try block, so lookup exceptions propagate to
        /// GetMessage. Each non-empty address is added to ChatPhone and adds either its contact
        /// name or the raw address to CName. For example, one address matching "Ann" and one
        /// unmatched "10086" give "Ann;10086".
        /// </summary>
        private void BuildRecipientIds(IMBSMSChat httpThreadsEntity, ConversationsModel conversations)
        {
            long[] conversations_recipient_ids = { conversations._id };
            if (conversations.recipient_ids.Length > 0)
            {
                var address_ids = conversations.recipient_ids.Split(' ');
                conversations_recipient_ids = new long[address_ids.Length];
                for (int i = 0; i < address_ids.Length; i++)
                {
                    conversations_recipient_ids[i] = long.Parse(address_ids[i]);
                }
            }
            foreach (var recipient in conversations_recipient_ids)
            {
                var addresses = CanonicalAddressesModels.FindAll(canonicalAddress => canonicalAddress._id == recipient);
                if (addresses != null)
                {
                    addresses.ForEach(canonicalAddress =>
                    {
                        string address = "";
                        // A null or empty address is skipped entirely: it adds no ChatPhone entry
                        // and no name.
                        if (!string.IsNullOrEmpty(canonicalAddress.address))
                        {
                            httpThreadsEntity.ChatPhone.Add(new IMBSMSChat.Types.ChatPhone { PhoneName = canonicalAddress.address });
                            // Uses the same 7-character tail match as BuidRecipient.
                            if (canonicalAddress.address.Length > 7)
                            {
                                address = canonicalAddress.address.Substring(canonicalAddress.address.Length - 7);
                            }
                            else
                            {
                                address = canonicalAddress.address;
                            }
                            var cName = ContactDataPhoneModels.FirstOrDefault(contact => contact.data1.Contains(address))?.display_name;
                            if (!string.IsNullOrEmpty(cName))
                            {
                                // CName starts empty on a new chat, so the first name is set
                                // without a leading ";".
                                if (!string.IsNullOrEmpty(httpThreadsEntity.CName))
                                {
                                    httpThreadsEntity.CName += ";" + cName;
                                }
                                else
                                {
                                    httpThreadsEntity.CName = cName;
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(httpThreadsEntity.CName))
                                {
                                    httpThreadsEntity.CName += ";" + canonicalAddress.address;
                                }
                                else
                                {
                                    httpThreadsEntity.CName = canonicalAddress.address;
                                }
                            }
                        }
                    });

                }
            }
        }
        /// <summary>
        /// Appends every MMS of the thread to the chat's SmsMessage list. MBox 1 marks these as MMS
        /// (BuildSMS uses 0), and MKindType keeps msg_box. HasSent means msg_box 2 with mx_status
        /// 0; HasRead means msg_box 1 with mx_status -1.
        /// </summary>
        private void BuildMMS(long thread_id, IMBSMSChat httpThreadsEntity)
        {
            var mmss = MMSModels.FindAll(mms => mms.thread_id == thread_id);
            mmss.ForEach(mms =>
            {
                IMBSMSChat.Types.Message httpSMSModel = new IMBSMSChat.Types.Message();
                // Size, id and thread id are cast from long to int.
                httpSMSModel.MSize = (int)mms.m_size;
                httpSMSModel.MId = (int)mms._id;
                httpSMSModel.MChatId = (int)mms.thread_id;
                httpSMSModel.MDate = mms.date;
                httpSMSModel.MRead = mms.read == 1;
                httpSMSModel.MSubCs = mms.sub_cs;
                // Optional string columns are assigned only when non-null; otherwise the message
                // field is left unassigned.
                if (mms.ct_t != null)
                {
                    httpSMSModel.MCtt = mms.ct_t;
                }
                if (mms.m_cls != null)
                {
                    httpSMSModel.MMCls = mms.m_cls;
                }
                httpSMSModel.MVersion = mms.v;
                httpSMSModel.MPri = mms.pri;
                if (mms.tr_id != null)
                {
                    httpSMSModel.MTrId = mms.tr_id;
                }
                if (mms.sub != null)
                {
                    httpSMSModel.MSubName = mms.sub;
                }
                httpSMSModel.MType = 0;
                httpSMSModel.MKindType = mms.msg_box;
                httpSMSModel.MBox = 1;
                httpSMSModel.MRead = mms.read == 1;
                httpSMSModel.MStatus = mms.mx_status;
                httpSMSModel.HasSent = mms.msg_box == 2 && mms.mx_status == 0;
                httpSMSModel.HasRead = mms.msg_box == 1 && mms.mx_status == -1;
                httpSMSModel.MVersion = mms.v;
                // Relies on GetMMS having replaced a null AddrModels with a list.
                mms.AddrModels.ForEach(addr => httpSMSModel.Address.Add(new IMBSMSChat.Types.Message.Types.Address { ANumber = addr.address, AType = addr.type, ACharset = addr.charset }));
                // Must run after MId is set, because BuildPart selects parts by it.
                BuildPart(httpSMSModel);


                httpThreadsEntity.SmsMessage.Add(httpSMSModel);
            });
        }

        /// <summary>
        /// Adds one attachment for each part whose mid equals the message id, and each call scans
        /// all of PartModels. Null strings become "". AUrl is a relative link built from the part
        /// id, e.g. part 42 gives "/getMessageAttachment?partId=42".
        /// </summary>
        private void BuildPart(IMBSMSChat.Types.Message httpSMSModel)
        {
            var parts = PartModels.FindAll(part => part.mid == httpSMSModel.MId);
            parts.ForEach(part =>
            {
                httpSMSModel.Attachment.Add(new IMBSMSChat.Types.Message.Types.Attachment()
                {
                    APartId = part._id,
                    ASeq = part.seq,
                    ACt = part.ct != null ? part.ct : "",
                    AName = part.name != null ? part.name : "",
                    ACharset = part.chset,
                    ACid = part.cid != null ? part.cid : "",
                    ACl = part.cl != null ? part.cl : "",
                    AText = part.text != null ? part.text : "",
                    AUrl = $"/getMessageAttachment?partId={part._id}"
                });
            });
        }

        /// <summary>
        /// Appends each SMS of the thread as a message with MBox 0, MKindType taken from type and
        /// the body stored in MName; a null address or body becomes "". HasSent means type 2 with
        /// status 0; HasRead means type 1 with status -1.
        /// </summary>
        private void BuildSMS(long thread_id, IMBSMSChat httpThreadsEntity)
        {
            var smss = SMSModels.FindAll(sms => sms.thread_id == thread_id);
            smss.ForEach(sms =>
            {
                IMBSMSChat.Types.Message smsMessage = new IMBSMSChat.Types.Message();
                smsMessage.MId = (int)sms._id;
                smsMessage.MChatId = (int)sms.thread_id;
                smsMessage.MType = 0;
                smsMessage.MKindType = sms.type;
                smsMessage.MDate = sms.date;
                smsMessage.MRead = sms.read == 1;
                smsMessage.MStatus = sms.status;
                smsMessage.MAddress = sms.address ?? "";
                smsMessage.MName = sms.body ?? "";
                smsMessage.MBox = 0;
                smsMessage.HasSent = sms.type == 2 && sms.status == 0;
                smsMessage.HasRead = sms.type == 1 && sms.status == -1;
                httpThreadsEntity.SmsMessage.Add(smsMessage);

            });
        }

        /// <summary>
        /// 从手机中读取信息
        /// </summary>
        private void FromAndroidReadMessage()
        {
            // Each fetch replaces its own list, and the builders only run after all six are
            // loaded; GetMMS also sends one address query per MMS.
            GetContactDataPhone();
            //获取会话信息
            GetConversations();
            //获取图片信息
            GetPartModels();
            //获取联系人
            GetCanonicalAddresses();
            //获取短信信息
            GetSMS();
            //获取多媒体信息
            GetMMS();
        }

        /// <summary>
        /// 获取联系人
        /// </summary>
        private void GetContactDataPhone()
        {
            ContactDataPhoneModels = GetDataFromAndroid<ContactDataPhoneModel>(DatabaseUri.contacts_data_phones);
            Trace.TraceInformation($"Get Android ContactData Count:{ContactDataPhoneModels.Count}");
        }
        /// <summary>
        /// 获取会话
        /// </summary>
        private void GetConversations()
        {
            ConversationsModels = GetDataFromAndroid<ConversationsModel>(DatabaseUri.conversations);
            // An empty result, including one from a failed request, triggers a second query on the
            // mms URI with the threads projection.
            if (!ConversationsModels.Any())
            {
                ConversationsModels = GetDataFromAndroid<ConversationsModel>(DatabaseUri.mms, new string[] { MMSUri.threads });
            }
            Trace.TraceInformation($"Get Android ChatData Count:{ConversationsModels.Count}");
        }
        /// <summary>
        /// 获取多媒体信息
        /// </summary>
        private void GetMMS()
        {
            MMSModels = GetDataFromAndroid<MMSModel>(DatabaseUri.mms);
            Trace.TraceInformation($"Get Android MMSData Count:{MMSModels.Count}");
            // Adds one POST and one GET per MMS to fetch its addresses, using MMSUri.addr
            // formatted with the message _id.
            MMSModels.ForEach(mms =>
            {
                // A deserialized MMS row has no AddrModels value, so a list is created before
                // addresses are appended.
                if (mms.AddrModels == null)
                {
                    mms.AddrModels = new List<AddrModel>();
                }
                mms.AddrModels.AddRange(GetDataFromAndroid<AddrModel>(string.Format(MMSUri.addr, mms._id)));
            });
        }
        /// <summary>
        /// 获取短信
        /// </summary>
        private void GetSMS()
        {
            SMSModels = GetDataFromAndroid<SMSModel>(DatabaseUri.sms);
            Trace.TraceInformation($"Get Android SMSData Count:{SMSModels.Count}");
        }

        private void GetCanonicalAddresses()
        {
            CanonicalAddressesModels = GetDataFromAndroid<CanonicalAddressesModel>(DatabaseUri.mms_sms_canonical_addresses);
            Trace.TraceInformation($"Get Android  CanonicalAddresses Data Count:{CanonicalAddressesModels.Count}");
        }

        private void GetPartModels()
        {
            PartModels = GetDataFromAndroid<PartModel>(DatabaseUri.mms_part);
            Trace.TraceInformation($"Get Android  PartData Count:{PartModels.Count}");
        }

        private List<T> GetDataFromAndroid<T>(string uri, string[] projections = null)
        {
            try
            {
                string url = $"http://{ip}/query";
                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("uri", uri);
                if (projections != null)
                {
                    string projectionsSelect = "";
                    foreach (var select in projections)
                    {
                        // Projections are joined with a trailing comma, e.g. {"a","b"} becomes
                        // "a,b,".
                        projectionsSelect += select + ",";
                    }
                    param.Add("projections", projectionsSelect);
                }
                HttpReqNetClientExtend httpClientEx = new HttpReqNetClientExtend();
                // 60000 is passed as the timeout argument to both requests.
                var response = httpClientEx.RequestHttpData(url, 60000, "POST", JsonConvert.SerializeObject(param));
                var path = JsonConvert.DeserializeObject<Core.Android.Message.Model.AndroidPathModel>(response);
                // If the response deserializes to null, reading path.error throws, and the catch
                // below handles it.
                if (string.IsNullOrEmpty(path.error))
                {
                    httpClientEx = new HttpReqNetClientExtend();
                    // path is concatenated into the format string, so it must start with "/" and
                    // must not contain braces, which string.Format would read as format items.
                    var value = JsonConvert.DeserializeObject<List<T>>(Encoding.UTF8.GetString(httpClientEx.RequestHttpByteData(string.Format("http://{0}" + path.path, ip), 60000, "GET", "")));
                    if(value==null)
                    {
                        value = new List<T>();
                    }
                    return value;
                }
            }
            catch (Exception e)
            {
                Trace.TraceError($"GetData From Uri:{uri},Exception:{e}");
            }
            return new List<T>();
        }

    }
}
