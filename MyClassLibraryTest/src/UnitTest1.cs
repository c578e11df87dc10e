using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.IO;
using MyClassLibrary;
using Telerik.JustMock;
using Telerik.JustMock.Helpers;
using System.Runtime.Remoting.Contexts;

namespace MyClassLibrary.Test
{
    [TestClass]
    public class UnitTest1
    {
        [TestMethod]
        public void TestMethod1()
        {
            Class1 sut = Mock.Create<Class1>();
            int output = 5;

            // Arg.AnyInt matches every int argument, so the call with 10 below gets the arranged
            // value 5.
            Mock.Arrange(() => sut.Method1(Arg.AnyInt)).Returns(output);
            var result = sut.Method1(10);

            // Passes only when the mocked Method1 returned the arranged value.
            Assert.AreEqual(result, output);
        }
    }
}
