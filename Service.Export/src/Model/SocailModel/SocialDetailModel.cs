/*
 * Holds a record's chat and call collections and builds the call collection by grouping single
 * calls per contact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities.WPF.Photo;

namespace Service.Export.Model.SocailModel
{
    /// <summary>
    /// 记录详情
    /// </summary>
    public class SocialDetailModel
    {
        /// <summary>
        /// 聊天记录
        /// </summary>
        public List<SocialChatModel> ChatCollection { get; set; } = new List<SocialChatModel>();

        /// <summary>
        /// 通话记录
        /// </summary>
        public List<SocialCallGroupModel> CallCollection { get; set; } = new List<SocialCallGroupModel>();

        /// <summary>
        /// 生成通话记录
        /// </summary>
        /// <param name="callModels"></param>
        public void CreateCallGroup(List<SocialCallModel> callModels)
        {
            // Replaces any earlier groups, and a null callModels makes GroupBy throw. Groups
            // follow the order in which each ContactID first appears, so calls with IDs A, B, A
            // give group A with 2 calls, then group B with 1.
            this.CallCollection = new List<SocialCallGroupModel>();
            foreach (var groupList in callModels.GroupBy(p => p.ContactID))
            {
                // The title and icon come from each group's first call, and setting CallTitle also
                // sets Title.
                SocialCallGroupModel socialGroup = new SocialCallGroupModel()
                {
                    CallCount = groupList.Count(),
                    CallList = groupList.ToList(),
                    CallTitle = groupList.First().FullName,
                    IconBytes = ImageHelper.GetBitmapSourceBytes(groupList.First().HeadPath)
                };
                this.CallCollection.Add(socialGroup);
            }
        }
    }
}
