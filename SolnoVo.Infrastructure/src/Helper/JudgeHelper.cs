using System.Text.RegularExpressions;

namespace SolnoVo.Infrastructure.Helper
{
    /// <summary>
    /// Checks of what the operator types for a member: mobile and ID card numbers.
    /// </summary>
    public static class JudgeHelper
    {
        /// <summary>
        /// A mainland mobile number: 11 digits starting with 1.
        /// </summary>
        public static bool IsMobile(string mobile)
        {
            return mobile != null && Regex.IsMatch(mobile, @"^1\d{10}$");
        }

        /// <summary>
        /// A resident ID card number: 15 digits, or 17 digits and a check character whose
        /// weighted sum (GB 11643) matches.
        /// </summary>
        public static bool IsIdCardNo(string idNo)
        {
            if (idNo == null) return false;
            if (Regex.IsMatch(idNo, @"^\d{15}$")) return true;
            if (!Regex.IsMatch(idNo, @"^\d{17}[\dXx]$")) return false;
            int[] weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
            int sum = 0;
            for (int i = 0; i < 17; i++) sum += (idNo[i] - '0') * weights[i];
            return char.ToUpper(idNo[17]) == "10X98765432"[sum % 11];
        }
    }
}
