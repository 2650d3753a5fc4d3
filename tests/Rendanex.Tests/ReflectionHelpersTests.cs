using System;
using Rendanex.Classes;
using Xunit;

namespace Rendanex.Tests
{
    /// <summary>
    /// The description reader that reports apply to unit enums: a value with no field of its own
    /// gives its own text.
    /// </summary>
    public class ReflectionHelpersTests
    {
        [Fact]
        public void UndefinedNumberGivesItsText()
        {
            Assert.Equal("42", ((DayOfWeek)42).Description());
        }
    }
}
