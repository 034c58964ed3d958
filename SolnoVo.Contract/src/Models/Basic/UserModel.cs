/*
 * Data for a signed-in user: account and names, Password and PasswordMd5, cinema identifiers,
 * LeaseCode, login, shift and begin times, and a list of right strings.
 */
namespace SolnoVo.Contract.Models.Basic
{
    using System;
    using System.Collections.Generic;
    public class UserModel
    {
        public string Account { get; set; }
        public string RealName { get; set; }
        public string Password { get; set; }
        public string PasswordMd5 { get; set; }
        public string CinemaLinkId { get; set; }
        public string CinemaName { get; set; }
        public string LeaseCode { get; set; }
        public string CinemaId { get; set; }
        public DateTime LoginDateTime { get; set; }
        /// <summary>
        /// Null until assigned, so lookups need a null check first.
        /// </summary>
        public List<string> UserRights { get; set; }
        public string ShiftNo { get; set; }
        public DateTime BeginTime { get; set; }
        public string ShortName { get; set; }
    }
}
