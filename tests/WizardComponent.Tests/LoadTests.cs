/*
 * Creates every concrete component type in the plugin assembly by reflection and expects seven of
 * them. Each must have a name, sit under the Display category and Wizard subcategory, and have a
 * 24-pixel icon.
 */
using System;
using System.Linq;
using Grasshopper.Kernel;
using WizardComponent;
using Xunit;

public class LoadTests
{
    [Fact]
    public void EveryComponentLoadsUnderDisplayWizardWithAnIcon()
    {
        // Activator needs each type to have a public parameterless constructor.
        var components = typeof(ClusterPointsComponent).Assembly.GetTypes()
            .Where(t => typeof(GH_Component).IsAssignableFrom(t) && !t.IsAbstract)
            .Select(t => (GH_Component)Activator.CreateInstance(t)).ToList();
        Assert.Equal(7, components.Count);
        Assert.All(components, c =>
        {
            Assert.False(string.IsNullOrEmpty(c.Name));
            Assert.Equal("Display", c.Category);
            Assert.Equal("Wizard", c.SubCategory);
            Assert.NotNull(c.Icon_24x24);
        });
    }
}
