/*
 * Loads the teleport plug-in the way the host does, with the sample module open, and activates
 * each menu entry in turn. Each activation has a matching selection in place: an instance of the
 * right kind for the instance entries, an item blueprint for the blueprint entry, and nothing for
 * configuration and area. Each entry must open one Configuration or Teleport form titled for its
 * kind, with no message boxes. Without a selected instance, the placeable entry shows a single
 * warning instead.
 */
using System.Linq;
using System.Windows.Forms;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Views;
using Rendalio_Teleport_Plugin;
using TD.SandBar;
using Xunit;

namespace Tests
{
    public class PluginLoadTests
    {
        // P1: the plug-in, loaded as the host loads it, offers its entries and each opens its form.
        [Fact]
        public void MenuEntriesOpenTheirForms()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = Ui.OpenSampleModule();
                MenuButtonItem menu = Ui.LoadPlugin().PluginMenuItem;
                Assert.Equal(new[] { "Configuration", "Teleport: Placeable Instance", "Teleport: Waypoint Instance", "Teleport: Door Instance",
                    "Teleport: Trigger Instance", "Teleport: Area", "Teleport: Item Blueprint" }, menu.Items.Select(i => i.Text));

                NWN2AreaViewer viewer = (NWN2AreaViewer)main.GetActiveViewer();
                NWN2GameArea area = viewer.Area;
                main.BlueprintView.Selection = new INWN2Blueprint[] { main.Module.Items[0] };
                string[] titles = { "Configuration", "Placeable Instance", "Spawn Waypoint Instance", "Door Instance", "Trigger Instance", "Area", "Item Blueprint" };
                // The sample area's first four instances are taken in order as placeable,
                // waypoint, door and trigger. A null entry clears the viewer selection.
                INWN2Instance[] selected = { null, area.Instances[0], area.Instances[1], area.Instances[2], area.Instances[3], null, null };
                for (int i = 0; i < menu.Items.Count; i++)
                {
                    viewer.SelectedInstances = selected[i] == null ? new INWN2Instance[0] : new[] { selected[i] };
                    Assert.Empty(Ui.AnswerMessages(() => menu.Items[i].PerformActivate()));
                    // Single also fails if an earlier form is still open, so each form is closed
                    // before the next entry runs.
                    Form form = Application.OpenForms.Cast<Form>().Single(f => f is Configuration || f is Teleport);
                    Assert.Equal(titles[i], form.Text);
                    Assert.True(form.Visible);
                    form.Close();
                }

                viewer.SelectedInstances = new INWN2Instance[0];
                Assert.Equal(new[] { "No Object: You must select a teleport object first." },
                    Ui.AnswerMessages(() => menu.Items[1].PerformActivate()));
            });
        }
    }
}
