using System;
using System.Globalization;
using System.Resources;
using Xunit;

namespace Tests
{
    public class ResourcesTests
    {
        [Theory]
        [InlineData(typeof(TALBERO.Base.ClassManager), "TALBERO.Base.Resources", "EmptyName")]
        [InlineData(typeof(TALBERO.Base.ClassManager), "TALBERO.Base.Properties.Resources", "Yes")]
        [InlineData(typeof(TALBERO.Base.ClassManager), "TALBERO.Base.Units.UnitsResources", "CentimeterSymbol")]
        [InlineData(typeof(TALBERO.Threading.ThreadProcessor), "TALBERO.Threading.ThreadingResources", "AbnormalTermination")]
        public void EachResxHasItsBaseName(Type inAssembly, string baseName, string key)
        {
            ResourceManager manager = new ResourceManager(baseName, inAssembly.Assembly);
            Assert.False(string.IsNullOrEmpty(manager.GetString(key, CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void PhysicsResourceLoads()
        {
            ResourceManager manager = new ResourceManager("Physics.PhysicsResource", typeof(Physics.Units.Unit).Assembly);
            Assert.NotNull(manager.GetResourceSet(CultureInfo.InvariantCulture, true, false));
        }
    }
}
