/*
 * Checks the ChangedState rule of four diff kinds, each giving "有更新" or "无更新" from a different
 * pair of properties. It also checks which PropertyChanged names each setter raises and in what
 * order.
 */
using System.Collections.Generic;
using BidderEditor.ViewModels;
using Core.Model;
using Xunit;

namespace Tests
{
    public class MetaDiffTests
    {
        /// <summary>
        /// Collects only notifications raised after the call, so property initializers that ran
        /// before it are not counted.
        /// </summary>
        static List<string> Changes(NotifyModel model)
        {
            var names = new List<string>();
            model.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            return names;
        }

        [Fact]
        public void EachDiffKindHasItsOwnChangedStateRule()
        {
            var project = new ProjectInfoDiff();
            var projectChanges = Changes(project);
            Assert.Equal("无更新", project.ChangedState);
            project.OldValue = "a";
            Assert.Equal("有更新", project.ChangedState);
            project.NewValue = "a";
            project.NewValue = "a";
            Assert.Equal("无更新", project.ChangedState);
            // Each setter raises ChangedState before its own name. The second NewValue = "a"
            // changes nothing and raises nothing.
            Assert.Equal(new[] { "ChangedState", "OldValue", "ChangedState", "NewValue" }, projectChanges);

            var doc = new BiddingDocMetaDiff { OldName = "商务标", Name = "商务标", OldFileType = "明标", NewFileType = "明标" };
            Assert.Equal("无更新", doc.ChangedState);
            // Hooked after the initializer, so only the Name change is seen.
            var docChanges = Changes(doc);
            doc.Name = "技术标";
            Assert.Equal("有更新", doc.ChangedState);
            Assert.Equal(new[] { "ChangedState", "Name" }, docChanges);

            // Equal names but different data types are enough for "有更新".
            var chant = new ChantMetaDiff { OldName = "报价", Name = "报价", OldDataType = "数字", NewDataType = "文本" };
            Assert.Equal("有更新", chant.ChangedState);
            chant.NewDataType = "数字";
            Assert.Equal("无更新", chant.ChangedState);

            var review = new ReviewItemMetaDiff { OldName = "商务", Name = "商务", OldSubName = "业绩", NewSubName = "业绩" };
            var reviewChanges = Changes(review);
            // NewName raises only its own name and the state stays "无更新", so NewName does not
            // enter this kind's rule.
            review.NewName = "技术";
            Assert.Equal("无更新", review.ChangedState);
            review.NewSubName = "资质";
            Assert.Equal("有更新", review.ChangedState);
            Assert.Equal(new[] { "NewName", "ChangedState", "NewSubName" }, reviewChanges);
        }
    }
}
