/*
 * Workstation settings: name, cinema link, usage scenarios, place, deduction place type and ID,
 * ticket printing, POS code, client screen use and ID, a description and an enabled State.
 */
namespace SolnoVo.Contract.Models.Good
{
    public class WorkstationModel
    {
        public string Id { get; set; }
        public string WorkstationName { get; set; }
        public string CinemaLinkId { get; set; }
        public string UsageScenarios { get; set; }
        public string PlaceId { get; set; }
        /// <summary>
        /// 抵扣区域类型
        /// 0:排除区域
        /// 1:参与区域
        /// </summary>
        public string DeductionPlaceType { get; set; }
        /// <summary>
        /// DeductionPlaceType is a string, so "0" and "1" are compared as text, not as numbers.
        /// </summary>
        public string DeductionPlaceId { get; set; }
        public bool AllowPrintTicket { get; set; }
        public string PosCode { get; set; }
        public bool UseClientScreen { get; set; }
        public string ClientScreenId { get; set; }
        public string WorkstationDescription { get; set; }
        /// <summary>
        /// true 启用 false 禁用
        /// </summary>
        public bool State { get; set; }
    }
}
