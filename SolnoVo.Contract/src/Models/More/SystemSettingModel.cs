/*
 * Carries system-level connection and identity settings as plain strings. The Serializable mark
 * lets runtime serializers persist it, and nothing here validates or fills any value.
 */
using System;

namespace SolnoVo.Contract.Models.More
{
    [Serializable]
    public class SystemSettingModel
    {
        public string ServiceAddress { get; set; }

        public string UpdateAddress { get; set; }

        public string ChannelCode { get; set; }

        public string AppKey { get; set; }

        public string AppKeyEncrypt { get; set; }

        public string CinemaLinkId { get; set; }

        public string IdentifyCode { get; set; }

        public string Enviorment { get; set; }

        public string ProjectID { get; set; }
    }
}
