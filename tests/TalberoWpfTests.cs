/*
 * Tests three parts of TALBERO.WPF: how PropertyCollection places an object's properties by their
 * Name and CategoryProperty attributes, how Command gates execution on OnCanExecute, and two
 * validation attributes. GridTexts supplies the display texts: each attribute takes its type and a
 * property name, and the grid shows what that static property returns.
 */
using System.Linq;
using TALBERO.Base;
using TALBERO.WPF.CommandPattern;
using TALBERO.WPF.PropertyGrid;
using TALBERO.WPF.Validators;
using Xunit;

namespace Tests
{
    public static class GridTexts
    {
        public static string Rho { get { return "Density"; } }
        public static string Thermal { get { return "Thermal"; } }
        public static string Title { get { return "Title"; } }
    }

    public class GridSample
    {
        /// <summary>
        /// Shown as Density under the Thermal category.
        /// </summary>
        [Name(typeof(GridTexts), "Rho"), CategoryProperty(typeof(GridTexts), "Thermal")]
        public double Rho { get; set; }
        /// <summary>
        /// Has a name but no category, so it sits at the top level of the collection.
        /// </summary>
        [Name(typeof(GridTexts), "Title")]
        public string Title { get; set; }
        /// <summary>
        /// Has no Name attribute, so the grid leaves it out.
        /// </summary>
        public int Hidden { get; set; }
    }

    public class CountingCommand : Command
    {
        public bool Allowed;
        public int Runs;

        public CountingCommand() : base("Counting", typeof(CountingCommand), new CommandDescription("Counts")) { }

        /// <summary>
        /// Execute consults this, so while Allowed is false, Runs is not increased.
        /// </summary>
        protected override bool OnCanExecute(CommandContext commandContext) { return Allowed; }

        protected override void OnExecute(CommandContext commandContext) { Runs++; }
    }

    public class TalberoWpfTests
    {
        [Fact]
        public void PropertyCollectionGroupsByCategoryAndName()
        {
            PropertyCollection properties = new PropertyCollection(new GridSample());
            // Single, since Rho is the only property with a category.
            PropertyCategory thermal = properties.Items.OfType<PropertyCategory>().Single();
            Assert.Equal("Thermal", thermal.Category);
            Assert.Equal("Density", thermal.Items.OfType<Property>().Single().Name);
            Assert.Equal("Title", properties.Items.OfType<Property>().Single().Name);
        }

        [Fact]
        public void CommandRunsOnlyWhenAllowed()
        {
            CountingCommand command = new CountingCommand();
            // The context is disposable, so it is scoped to the two calls.
            using (CommandContext context = new CommandContext())
            {
                command.Execute(context);
                command.Allowed = true;
                command.Execute(context);
            }
            // Only the second call, made after Allowed was set, ran.
            Assert.Equal(1, command.Runs);
        }

        [Fact]
        public void RangeAndBoundValidators()
        {
            StartLessThanEndAttribute order = new StartLessThanEndAttribute();
            // Range(1, 3) passes and Range(3, 1) fails.
            Assert.True(order.IsValid(new TALBERO.Base.Structures.Range(1, 3)));
            Assert.False(order.IsValid(new TALBERO.Base.Structures.Range(3, 1)));
            GreaterThanAttribute positive = new GreaterThanAttribute(0);
            Assert.True(positive.IsValid(0.5));
            Assert.False(positive.IsValid(0.0));
            // GreaterThan(0) is strict, so 0.0 fails; a value that is not a number also fails
            // rather than throwing.
            Assert.False(positive.IsValid("abc"));
        }
    }
}
