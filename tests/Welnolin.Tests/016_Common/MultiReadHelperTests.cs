using Microsoft.VisualStudio.TestTools.UnitTesting;
using Welnolin.Common;

namespace Welnolin.Tests.Common
{
    [TestClass]
    public class MultiReadHelperTests
    {
        /// <summary>
        /// Two exchanges reading archives at once (two modems on the server): the one that ends
        /// while the other holds the turn must leave the turn with it, or the other waits forever.
        /// </summary>
        [TestMethod]
        public void ThreadLeavingWithoutTheTurn_LeavesItWithTheOther()
        {
            MultiReadHelper.AddThreadToList(-1);
            MultiReadHelper.AddThreadToList(-2);

            MultiReadHelper.RemoveThreadFromList(-2);

            Assert.AreEqual(-1, MultiReadHelper.CurrentlyExecutedThread);
            MultiReadHelper.RemoveThreadFromList(-1);
            Assert.IsFalse(MultiReadHelper.IsExcangeInProgress());
        }
    }
}
