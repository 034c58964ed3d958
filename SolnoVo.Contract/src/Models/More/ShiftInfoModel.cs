/*
 * Groups item lists for one shift under a shift number. Funds, physical coupons and goods all use
 * the same ShiftUseInfo row type, which carries category, type, unit, a return count and extension
 * text.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;

namespace SolnoVo.Contract.Models.More
{
    public class ShiftInfoModel : ViewModelBase
    {
        public string ShiftNo { get; set; }

        public List<ShiftUseInfo> FundList { get; set; }

        public List<ShiftUseInfo> PhysicalCouponList { get; set; }

        public List<ShiftUseInfo> GoodsList { get; set; }

        public class ShiftUseInfo : ViewModelBase
        {
            private bool _isInputError;

            public string ItemCategoryCode { get; set; }

            public string ItemCategoryName { get; set; }

            public string ItemTypeCode { get; set; }

            public string ItemTypeName { get; set; }

            public string ItemUnit { get; set; }

            /// <summary>
            /// Kept as a string, so this class does no numeric parsing or range check on it.
            /// </summary>
            public string ReturnCount { get; set; }

            public string Extension { get; set; }

            /// <summary>
            /// Only this property raises change notification, through MvvmLight's Set. The guard
            /// skips the notification when the value is unchanged. The other setters never notify
            /// bound views.
            /// </summary>
            public bool IsInputError
            {
                get { return _isInputError; }
                set
                {
                    if (_isInputError != value)
                    {
                        Set(() => IsInputError, ref _isInputError, value);
                    }
                }
            }
        }
    }
}
