/*
 * Turns a fixed-width payment terminal reply into typed fields and readable status text.
 * FillResponseData reads the reply as a table of character fields at set offsets. Status and LRC
 * are read first, outside the error handling, so IsSuccess can decide whether a later parse
 * failure is rethrown or ignored. Amounts are converted from whole cents, and the two date fields
 * take the current year. ToString prefers the returned Message text; when that is empty, it uses
 * reflection to match Status against the STATUS_ constants and shows their Display text.
 */
using SolnoVo.Modules.PosService.Annotations;
using System;
using System.Linq;
using SolnoVo.Infrastructure;
namespace SolnoVo.Modules.PosService.QuanMingPay
{
    /// <summary>
    /// 全民付响应消息
    /// </summary>
    public class QuanMingPayResponse : ResponseBase
    {
       
        /// <summary>
        /// 响应数据长度
        /// </summary>
        public const int RESPONSE_DATA_LENGTH = 300;
        /// <summary>
        /// 00 交易成功
        /// </summary>
        [Display("交易成功")]
        public const String STATUS_00 = "00";
        /// <summary>
        /// 01 请持卡人与发卡银行联系
        /// </summary>
        [Display("请持卡人与发卡银行联系")]
        public const String STATUS_01 = "01";
        /// <summary>
        /// 03 无效商户
        /// </summary>
        [Display("无效商户")]
        public const String STATUS_03 = "03";
        /// <summary>
        /// 04 此卡为无效卡（POS）
        /// </summary>
        [Display("此卡为无效卡（POS）")]
        public const String STATUS_04 = "04";
        /// <summary>
        /// 05 持卡人认证失败
        /// </summary>
        [Display("持卡人认证失败")]
        public const String STATUS_05 = "05";
        /// <summary>
        /// 10 显示部分批准金额，提示操作员
        /// </summary>
        [Display("显示部分批准金额，提示操作员")]
        public const String STATUS_10 = "10";
        /// <summary>
        /// 11 此为特约客户
        /// </summary>
        [Display("此为VIP客户")]
        public const String STATUS_11 = "11";
        /// <summary>
        /// 12 无效交易
        /// </summary>
        [Display("无效交易")]
        public const String STATUS_12 = "12";
        /// <summary>
        /// 13 无效金额
        /// </summary>
        [Display("无效金额")]
        public const String STATUS_13 = "13";
        /// <summary>
        /// 14 无效卡号
        /// </summary>
        [Display("无效卡号")]
        public const String STATUS_14 = "14";
        /// <summary>
        /// 15 此卡无对应发卡方
        /// </summary>
        [Display("此卡无对应发卡方")]
        public const String STATUS_15 = "15";
        /// <summary>
        /// 21 该卡未初始化或睡眠卡
        /// </summary>
        [Display("该卡未初始化或睡眠卡")]
        public const String STATUS_21 = "21";
        /// <summary>
        /// 22 操作有误 或者超出交易允许天数
        /// </summary>
        [Display("操作有误，或超出交易允许天数")]
        public const String STATUS_22 = "22";
        /// <summary>
        /// 25 没有原始交易，请联系发卡方
        /// </summary>
        [Display("没有原始交易，请联系发卡方")]
        public const String STATUS_25 = "25";
        /// <summary>
        /// 30 请重试
        /// </summary>
        [Display("请重试")]
        public const String STATUS_30 = "30";
        /// <summary>
        /// 34 作弊卡、吞卡
        /// </summary>
        [Display("作弊卡,呑卡")]
        public const String STATUS_34 = "34";
        /// <summary>
        /// 38 密码错误次数超限，请与发卡方联系
        /// </summary>
        [Display("密码错误次数超限，请与发卡方联系")]
        public const String STATUS_38 = "38";
        /// <summary>
        /// 40 发卡方不支持的交易
        /// </summary>
        [Display("发卡方不支持的交易")]
        public const String STATUS_40 = "40";
        /// <summary>
        /// 41 挂失卡（POS）
        /// </summary>
        [Display("挂失卡（POS）")]
        public const String STATUS_41 = "41";
        /// <summary>
        /// 43 被窃卡（POS）
        /// </summary>
        [Display("被窃卡（POS）")]
        public const String STATUS_43 = "43";
        /// <summary>
        /// 51 可用余额不足
        /// </summary>
        [Display("可用余额不足")]
        public const String STATUS_51 = "51";
        /// <summary>
        /// 54 该卡已过期
        /// </summary>
        [Display("该卡已过期")]
        public const String STATUS_54 = "54";
        /// <summary>
        /// 55 密码错
        /// </summary>
        [Display("密码错")]
        public const String STATUS_55 = "55";
        /// <summary>
        /// 57 不允许此卡交易
        /// </summary>
        [Display("不允许此卡交易")]
        public const String STATUS_57 = "57";
        /// <summary>
        /// 58 发卡方不允许该卡在本终端进行此交易
        /// </summary>
        [Display("发卡方不允许该卡在本终端进行此交易")]
        public const String STATUS_58 = "58";
        /// <summary>
        /// 59 卡片校验错
        /// </summary>
        [Display("卡片校验错")]
        public const String STATUS_59 = "59";
        /// <summary>
        /// 61 交易金额超限
        /// </summary>
        [Display("交易金额超限")]
        public const String STATUS_61 = "61";
        /// <summary>
        /// 62 受限制的卡
        /// </summary>
        [Display("受限制的卡")]
        public const String STATUS_62 = "62";
        /// <summary>
        /// 64 交易金额与原交易不匹配
        /// </summary>
        [Display("交易金额与原交易不匹配")]
        public const String STATUS_64 = "64";
        /// <summary>
        /// 65 超出取款次数限制
        /// </summary>
        [Display("超出取款次数限制")]
        public const String STATUS_65 = "65";
        /// <summary>
        /// 68 交易超时，请重试
        /// </summary>
        [Display("交易超时，请重试")]
        public const String STATUS_68 = "68";
        /// <summary>
        /// 75 密码错误次数超限
        /// </summary>
        [Display("密码错误次数超限")]
        public const String STATUS_75 = "75";
        /// <summary>
        /// 90 系统日切，请稍后重试
        /// </summary>
        [Display("系统日切，请稍后重试")]
        public const String STATUS_90 = "90";
        /// <summary>
        /// 91 发卡方状态不正常，请稍后重试
        /// </summary>
        [Display("发卡方状态不正常，请稍后重试")]
        public const String STATUS_91 = "91";
        /// <summary>
        /// 92 发卡方线路异常，请稍后重试
        /// </summary>
        [Display("发卡方线路异常，请稍后重试")]
        public const String STATUS_92 = "92";
        /// <summary>
        /// 94 拒绝，重复交易，请稍后重试
        /// </summary>
        [Display("拒绝，重复交易，请稍后重试")]
        public const String STATUS_94 = "94";
        /// <summary>
        /// 96 拒绝，交换中心异常，请稍后重试
        /// </summary>
        [Display("拒绝，交换中心异常，请稍后重试")]
        public const String STATUS_96 = "96";
        /// <summary>
        /// 97 终端号未登记
        /// </summary>
        [Display("终端号未登记")]
        public const String STATUS_97 = "97";
        /// <summary>
        /// 98 发卡方超时
        /// </summary>
        [Display("发卡方超时")]
        public const String STATUS_98 = "98";
        /// <summary>
        /// 99 PIN格式错，请重新签到
        /// </summary>
        [Display("PIN格式错，请重新签到")]
        public const String STATUS_99 = "99";
        /// <summary>
        /// A0  MAC校验错，请重新签到
        /// </summary>
        [Display("MAC校验错，请重新签到")]
        public const String STATUS_A0 = "A0";
        /// <summary>
        /// A1 转账货币不一致
        /// </summary>
        [Display("转账货币不一致")]
        public const String STATUS_A1 = "A1";
        /// <summary>
        /// A2 交易成功，请向资金转入行确认
        /// </summary>
        [Display("交易成功，请向资金转入行确认")]
        public const String STATUS_A2 = "A2";
        /// <summary>
        /// A4 交易成功，请向资金到账行确认
        /// </summary>
        [Display("交易成功，请向资金到账行确认")]
        public const String STATUS_A4 = "A4";
        /// <summary>
        /// A5 交易成功，请向资金到账行确认
        /// </summary>
        [Display("交易成功，请向资金到账行确认")]
        public const String STATUS_A5 = "A5";
        /// <summary>
        /// A6 交易成功，请向资金到账行确认
        /// </summary>
        [Display("交易成功，请向资金到账行确认")]
        public const String STATUS_A6 = "A6";
        /// <summary>
        /// A7 安全处理失败
        /// </summary>
        [Display("安全处理失败")]
        public const String STATUS_A7 = "A7";
        /// <summary>
        /// FG 通讯异常，请检查网络
        /// </summary>
        [Display("通讯异常，请检查网络")]
        public const String STATUS_FG = "FG";
        /// <summary>
        /// FH 返回数据有误，请重试
        /// </summary>
        [Display("返回数据有误，请重试")]
        public const String STATUS_FH = "FH";
        /// <summary>
        /// FI 程序内部错误
        /// </summary>
        [Display("程序内部错误。")]
        public const String STATUS_FI = "FI";
        /// <summary>
        /// FL 第三方数据错误
        /// </summary>
        [Display("第三方数据错误")]
        public const String STATUS_FL = "FL";
        /// <summary>
        /// FJ 硬件错误
        /// </summary>
        [Display("硬件错误")]
        public const String STATUS_FJ = "FJ";
        /// <summary>
        /// FK 用户取消
        /// </summary>
        [Display("用户取消")]
        public const String STATUS_FK = "FK";
        /// <summary>
        /// FM 交易处理失败，请重新签到
        /// </summary>
        [Display("交易处理失败，请重新签到")]
        public const String STATUS_FM = "FM";
        /// <summary>
        /// FN 交易已冲正，请重新发起
        /// </summary>
        [Display("交易已冲正，请重新发起")]
        public const String STATUS_FN = "FN";
        /// <summary>
        /// FF 交易失败
        /// </summary>
        [Display("交易失败")]
        public const String STATUS_FF = "FF";
        /// <summary>
        /// 是否已成功
        /// </summary>
        public bool IsSuccess
        {
            // Recomputed from Status on each read, so it reflects whatever FillResponseData last
            // stored.
            get
            {
                // Only "00" counts as success. Codes such as A2, A4, A5 and A6, whose display text
                // also reads as success, return false here.
                return Status == STATUS_00;
            }
        }

        /// <summary>
        /// 原始响应消息
        /// </summary>
        public String OriginalResponse { get; private set; }
        /// <summary>
        /// 响应状态定义
        /// </summary>
        public String Status { get; private set; }
        /// <summary>
        /// 银行代码
        /// </summary>
        public String BankNo { get; private set; }
        /// <summary>
        /// 银行卡号
        /// </summary>
        public String BankCardNo { get; private set; }
        /// <summary>
        /// 流水号
        /// </summary>
        public String Trace { get; private set; }
        /// <summary>
        /// 交易金额
        /// </summary>
        public decimal RealityAmount { get; private set; }
        /// <summary>
        /// 提示信息
        /// </summary>
        public String Message { get; private set; }
        /// <summary>
        /// 第三方标识码
        /// </summary>
        public String PartnerID { get; private set; }
       /// <summary>
       /// POS号
       /// </summary>
        public String PosId { get; private set; }
        /// <summary>
        /// 批次号
        /// </summary>
        public String BatchId { get; private set; }
        /// <summary>
        ///  交易时间
        /// </summary>
        public DateTime BusinessTime { get; private set; }
        /// <summary>
        /// 系统检索号(S)
        /// </summary>
        public String Reference { get; private set; }
        /// <summary>
        /// pos去服务器签名后的数据
        /// </summary>
        public String Token { get; private set; }
        /// <summary>
        /// 清算日期(MMDD)"0000"表示清算成功，否则返回清算失败原因代码。
        /// </summary>
        public DateTime? ClearTime { get; private set; }
        /// <summary>
        /// 校验区
        /// </summary>
        public string LRC { get; private set; }
        /// <summary>
        /// 原金额
        /// </summary>
        public decimal OiginalAmount { get; private set; }
        /// <summary>
        /// 第三方优惠
        /// </summary>
        public decimal ThirdPartyAllowance { get; private set; }
        /// <summary>
        /// 合作方补贴
        /// </summary>
        public decimal PartnerAllowance { get; private set; }
        /// <summary>
        /// 标记折扣
        /// </summary>
        public decimal MarkingDeduction { get; private set; }
        /// <summary>
        /// 备用域
        /// </summary>
        public string Memo { get; set; }
        /// <summary>
        /// PTONGMEO
        /// </summary>
        public string PosTongMemo { get; set; }
        /// <summary>
        /// 优惠类型
        /// </summary>
        public string OutId { get; set; }

        /// <summary>
        /// 根据返回值填充属性
        /// </summary>
        /// <param name="originalResponse"></param>
        /// <exception cref="Exception">如果第三方返回的原始数据未按照协议返回数据，则抛出一个异常</exception>
        public void FillResponseData(byte[] originalResponse)
        {
            // A null reply leaves every property at its default. OriginalResponse then stays null,
            // so ToString reports the response as not initialized.
            if (originalResponse == null) return;
            // The whole reply is kept as text. ToString checks this value to tell a filled
            // response from an empty one.
            OriginalResponse = ConvertString(originalResponse);
            // The second and third arguments work as start and length, because each field begins
            // where the previous one ends (2+8=10, 10+20=30, 30+6=36). Status is read before the
            // try block so the catch can test IsSuccess.
            Status = SubstringResponse(originalResponse, 0, 2);
            // LRC sits at offset 149, width 3. It is read outside the try block, so it is set even
            // when a later field fails to parse.
            LRC = SubstringResponse(originalResponse, 149, 3).TrimEnd();
            try
            {
                // Offsets 2 to 9 hold the bank code, kept untrimmed.
                BankNo = SubstringResponse(originalResponse, 2, 8);
                // A 20-character card field at offset 10, kept with any padding.
                BankCardNo = SubstringResponse(originalResponse, 10, 20);
                Trace = SubstringResponse(originalResponse, 30, 6);
                // A 12-digit cent amount at offset 36. A non-numeric value makes decimal.Parse
                // throw into the catch below.
                RealityAmount = ConvertAmount(SubstringResponse(originalResponse, 36, 12));
                // Trailing padding is trimmed so that ToString can tell an empty message from a
                // real one.
                Message = SubstringResponse(originalResponse, 48, 40).TrimEnd();
                PartnerID = SubstringResponse(originalResponse, 88, 15);
                PosId = SubstringResponse(originalResponse, 103, 8);
                BatchId = SubstringResponse(originalResponse, 111, 6);
                // The month field at 117 decides whether a transaction time is present. An
                // all-space month leaves BusinessTime at DateTime.MinValue. Month, day, hour,
                // minute and second follow at 117, 119, 121, 123 and 125, each two characters
                // wide. The reply carries no year, so the current year is used, and text that
                // DateTime.Parse rejects throws into the catch.
                if (SubstringResponse(originalResponse, 117, 2).Any(c => c != ' '))
                    BusinessTime = DateTime.Parse(string.Format("{0}-{1}-{2} {3}:{4}:{5}",
                        DateTime.Now.Year,
                        SubstringResponse(originalResponse, 117, 2),
                        SubstringResponse(originalResponse, 119, 2),
                        SubstringResponse(originalResponse, 121, 2),
                        SubstringResponse(originalResponse, 123, 2),
                        SubstringResponse(originalResponse, 125, 2)));

                // Twelve characters at 127, ending where Token begins at 139.
                Reference = SubstringResponse(originalResponse, 127, 12);
                // Six characters at 139, ending at 145, where the MMDD clearing field starts.
                Token = SubstringResponse(originalResponse, 139, 6);
                // The four-character field at 145 is trimmed first, so a blank or partly blank
                // field fails the length check and ClearTime stays null.
                String strClearTime = SubstringResponse(originalResponse, 145, 4).Trim();
                // Only a full four-character value is treated as MMDD.
                if (strClearTime.Length == 4)
                {
                    // "0000" contains no non-zero character, so it leaves ClearTime null. Any
                    // other value is split into month (145, 2) and day (147, 2) and given the
                    // current year.
                    if (strClearTime.Any(c => c != '0'))
                        ClearTime = DateTime.Parse(string.Format("{0}-{1}-{2}", DateTime.Now.Year,
                            SubstringResponse(originalResponse, 145, 2),
                            SubstringResponse(originalResponse, 147, 2)));
                }


                // The four 12-character amount fields run back to back from 152: 152, 164, 176 and
                // 188, ending at 200. This skips past the LRC field at 149 to 151.
                OiginalAmount = ConvertAmount(SubstringResponse(originalResponse, 152, 12));
                ThirdPartyAllowance = ConvertAmount(SubstringResponse(originalResponse, 164, 12));
                PartnerAllowance = ConvertAmount(SubstringResponse(originalResponse, 176, 12));
                MarkingDeduction = ConvertAmount(SubstringResponse(originalResponse, 188, 12));
                // A 50-character field from 200 to 249, with trailing padding trimmed.
                Memo = SubstringResponse(originalResponse, 200, 50).TrimEnd();
                // 250 + 50 = 300, which matches RESPONSE_DATA_LENGTH, so this is the last field of
                // the layout.
                OutId = SubstringResponse(originalResponse, 250, 50).TrimEnd();

            }
            catch
            {
                // A parse error is rethrown only when Status is "00", so a successful payment with
                // unreadable fields is never quietly accepted. For any other status the error is
                // swallowed. Fields read before the failure keep their parsed values, and the rest
                // keep their previous or default values.
                if (IsSuccess)
                    throw;
            }


        }

        /// <summary>
        /// Amounts arrive as whole cents, so "000000012345" becomes 12345 / 100 = 123.45.
        /// </summary>
        decimal ConvertAmount(String str)
        {
            // A null, empty or all-space field yields 0 instead of a parse error.
            if (string.IsNullOrWhiteSpace(str))
                return 0;
            // decimal.Parse throws on anything non-numeric. Inside FillResponseData, the catch
            // block handles this.
            return decimal.Parse(str) / 100;
        }

        /// <summary>
        /// 返回响应消息的文本形式
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Checked first, so a response that was never filled, or was filled from null, does
            // not go through status lookup.
            if (String.IsNullOrEmpty(OriginalResponse))
                return "响应未初始化";
            // Text from the reply wins over the built-in table whenever it is non-empty.
            String errorText = Message;
            // Only an empty message triggers the lookup by status code.
            if (String.IsNullOrEmpty(errorText))
            {
                // Builds a constant name from the code, so "51" looks up STATUS_51. A code with no
                // matching public static field, such as "ZZ", yields null.
                var field = GetType().GetField("STATUS_" + Status, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                // Skips the attribute lookup when the code has no matching constant.
                if (field != null)
                {
                    // The cast yields null if the returned array is not a DisplayAttribute[], and
                    // the next check guards against that.
                    var displayAttributs = field.GetCustomAttributes(typeof(DisplayAttribute), false) as DisplayAttribute[];
                    // A constant without a Display attribute leaves errorText empty or null, and
                    // the fallback below covers it.
                    if (displayAttributs != null && displayAttributs.Length > 0)
                    {
                        // Only the first Display attribute is used, as a field may carry more than
                        // one.
                        errorText = displayAttributs.First().Description;
                    }
                }
                // Covers codes with no matching constant and attributes whose Description is null.
                // Status "ZZ" with an empty message gives "ZZ:未知错误".
                if (errorText == null)
                    errorText = "未知错误";
            }
            // Status "51" with an empty message gives "51:可用余额不足". With a non-empty Message, that
            // text follows the colon instead.
            return String.Format("{0}:{1}", Status, errorText);
            
        }
    }
}
