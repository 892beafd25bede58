// Stand-in for the toolset (the module editor that hosts the plug-in): its main window, the
// area viewer and the plug-in interfaces. The host program fills in the module and the
// selections; nothing here draws an area.
using System.Collections.Generic;
using System.Windows.Forms;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Views;
using OEIShared.UI;

namespace NWN2Toolset.NWN2.Views
{
    public interface INWN2Viewer
    {
        object ViewedResource { get; }
        void SaveContents(bool force, OEIMessageBoxResult defaultResult);
    }

    /// <summary>An open area with the instances selected in it.</summary>
    public class NWN2AreaViewer : INWN2Viewer
    {
        public NWN2AreaViewer(NWN2GameArea area) { Area = area; }

        public NWN2GameArea Area { get; private set; }
        public INWN2Instance[] SelectedInstances { get; set; } = new INWN2Instance[0];
        public object ViewedResource { get { return Area; } }
        public int SaveCount { get; private set; }
        public void SaveContents(bool force, OEIMessageBoxResult defaultResult) { SaveCount++; }
    }

    /// <summary>The area contents panel, which shows the active area viewer's instances.</summary>
    public class NWN2AreaContentsView
    {
        public NWN2AreaViewer AreaViewer { get { return NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer; } }
    }

    /// <summary>The blueprint palette and the blueprints selected in it.</summary>
    public class NWN2BlueprintView
    {
        public INWN2Blueprint[] Selection { get; set; } = new INWN2Blueprint[0];
    }
}

namespace NWN2Toolset
{
    /// <summary>The toolset's main window; App is the one that is open.</summary>
    public class NWN2ToolsetMainForm : Form
    {
        private readonly List<INWN2Viewer> viewers = new List<INWN2Viewer>();
        private INWN2Viewer activeViewer;

        public NWN2ToolsetMainForm()
        {
            App = this;
            Text = "Toolset";
        }

        public static NWN2ToolsetMainForm App { get; private set; }

        public NWN2GameModule Module { get; set; }
        public NWN2AreaContentsView AreaContents { get; } = new NWN2AreaContentsView();
        public NWN2BlueprintView BlueprintView { get; } = new NWN2BlueprintView();

        public INWN2Viewer GetActiveViewer() { return activeViewer; }

        /// <summary>Opens a viewer on the resource, or brings forward the one already open.</summary>
        public void ShowResource(object resource)
        {
            INWN2Viewer viewer = GetViewerForResource(resource);
            if (viewer == null && resource is NWN2GameArea)
            {
                viewer = new NWN2AreaViewer((NWN2GameArea)resource);
                viewers.Add(viewer);
            }
            if (viewer != null)
                activeViewer = viewer;
        }

        public INWN2Viewer GetViewerForResource(object resource)
        {
            return viewers.Find(v => v.ViewedResource == resource);
        }

        /// <summary>Closes the viewer; saving is the caller's SaveContents.</summary>
        public void CloseViewer(INWN2Viewer viewer, bool force)
        {
            viewers.Remove(viewer);
            if (activeViewer == viewer)
                activeViewer = viewers.Count > 0 ? viewers[viewers.Count - 1] : null;
        }
    }
}

namespace NWN2Toolset.Plugins
{
    public interface INWN2PluginHost
    {
    }

    /// <summary>What the toolset calls on a plug-in it loads.</summary>
    public interface INWN2Plugin
    {
        string Name { get; }
        string MenuName { get; }
        TD.SandBar.MenuButtonItem PluginMenuItem { get; }
        void Load(INWN2PluginHost host);
        void Startup(INWN2PluginHost host);
        void Shutdown(INWN2PluginHost host);
        void Unload(INWN2PluginHost host);
    }
}

namespace TD.SandBar
{
    /// <summary>A menu entry with sub-entries; Activate is raised when it is chosen.</summary>
    public class MenuButtonItem
    {
        public MenuButtonItem() : this("") { }
        public MenuButtonItem(string text) { Text = text; }

        public string Text { get; set; }
        public List<MenuButtonItem> Items { get; } = new List<MenuButtonItem>();
        public event System.EventHandler Activate;

        public void PerformActivate()
        {
            if (Activate != null)
                Activate(this, System.EventArgs.Empty);
        }
    }
}
