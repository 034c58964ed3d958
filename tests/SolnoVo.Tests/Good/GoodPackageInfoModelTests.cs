/*
 * Checks the package dialog's choice rules on items and groups built by hand. In a required group
 * exactly one item stays checked. An optional group split into copies is taken or dropped across
 * all its copies together. Each item's IsEnabled follows the zero-stock setting chosen by
 * IsNegativeStock. The groups are built first and then assigned to the package model; that
 * assignment is what links the items' checks to one another.
 */
using System.Collections.Generic;
using System.Linq;
using SolnoVo.Modules.Good.Model;
using Xunit;
using GroupInfo = SolnoVo.Modules.Good.Model.GoodPackageInfoModel.PackageGroupInfo;
using ItemInfo = SolnoVo.Modules.Good.Model.GoodPackageInfoModel.PackageGroupInfo.GroupItemInfo;

namespace SolnoVo.Tests.Good
{
    /// <summary>
    /// The package dialog's choice rules, on the package model built the way
    /// PackageInfoViewModel.QueryGoodPackageInfo builds it: one group copy per required pick, the
    /// items first, then the groups handed to the package.
    /// </summary>
    public class GoodPackageInfoModelTests
    {
        static ItemInfo Item(string code, bool isDefault = false)
        {
            // IsNegativeStock 1 enables the item whatever its stock, per the theory rows below, so
            // the choice tests are not blocked by stock.
            return new ItemInfo { ItemCode = code, ItemName = code, IsNegativeStock = 1, DefaultFlag = isDefault };
        }

        static GroupInfo Group(string id, bool required, int copy, params ItemInfo[] items)
        {
            // SortNo carries the copy number of a group that is repeated for each pick.
            return new GroupInfo { GroupId = id, RequiredFlag = required, SortNo = copy, GroupItemInfoList = items.ToList() };
        }

        [Fact]
        public void RequiredGroupKeepsExactlyOnePick()
        {
            var cola = Item("cola", true);
            var tea = Item("tea");
            // The model itself is discarded: assigning the list is what wires the items, and the
            // items are tested directly.
            new GoodPackageInfoModel { PackageGroupInfoList = new List<GroupInfo> { Group("drink", true, 0, cola, tea) } };

            tea.IsChecked = true;
            Assert.False(cola.IsChecked);
            Assert.True(tea.IsChecked);

            // Unchecking the only pick of a required group is undone, so the group still holds one
            // item.
            tea.IsChecked = false;
            Assert.True(tea.IsChecked);
        }

        [Fact]
        public void OptionalGroupIsTakenOrDroppedAcrossItsCopies()
        {
            var pop0 = Item("pop");
            var chips0 = Item("chips");
            var pop1 = Item("pop");
            var chips1 = Item("chips");
            new GoodPackageInfoModel
            {
                PackageGroupInfoList = new List<GroupInfo> { Group("snack", false, 0, pop0, chips0), Group("snack", false, 1, pop1, chips1) }
            };

            // Taking chips in copy 0 clears pop there, and also takes the group in copy 1, where
            // pop is checked and chips is not.
            chips0.IsChecked = true;
            Assert.False(pop0.IsChecked);
            Assert.True(pop1.IsChecked);
            Assert.False(chips1.IsChecked);

            // Dropping the pick in one copy clears every item in all copies.
            chips0.IsChecked = false;
            Assert.DoesNotContain(new[] { pop0, chips0, pop1, chips1 }, x => x.IsChecked);
        }

        // IsNegativeStock as GoodViewModel.RefleshGoods works it out from the goods settings.
        [Theory]
        [InlineData(0, 0, 5, 5, false)]
        [InlineData(0, 2, 0, 0, true)]
        [InlineData(1, 0, 0, 0, true)]
        [InlineData(2, 0, 0, 3, true)]
        [InlineData(2, 5, 5, 0, false)]
        [InlineData(3, 0, 2, 0, true)]
        [InlineData(3, 5, 0, 5, false)]
        public void PackageItemIsEnabledByTheZeroStockSetting(int isNegativeStock, int quantity, int single, int material, bool enabled)
        {
            var item = new ItemInfo
            {
                IsNegativeStock = isNegativeStock,
                ItemQuantity = quantity,
                ItemSingleQuantity = single,
                ItemMaterialQuantity = material
            };
            // Per the rows: 0 enables on ItemQuantity > 0, 1 always enables, 2 on
            // ItemMaterialQuantity > 0, and 3 on ItemSingleQuantity > 0. For example, (2, 5, 5, 0)
            // is disabled because its material quantity is 0.
            Assert.Equal(enabled, item.IsEnabled);
        }
    }
}
