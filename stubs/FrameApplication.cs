// Stand-in for the host's frame application (Siemens.Automation.FrameApplication): the editor area
// that shows the plug-in's views, one tab a frame.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Automation.Basics;
using Siemens.Automation.ObjectFrame;

namespace Siemens.Automation.FrameApplication
{
    public interface IEditorFrameGroup
    {
    }

    public interface IFrameCreator
    {
        /// <summary>Shows the view of that id for the object; null for an unknown id.</summary>
        object Show(string viewId, object coreObject);
    }

    public interface IViewFrame
    {
        object View { get; }
        bool Visible { get; }
        event EventHandler VisibleChanged;
    }

    /// <summary>What the host creates for a view id: it builds the view's control.</summary>
    public interface IViewStarter : IServiceProvider
    {
        Control Control { get; }
        void Start(IWorkingContext workingContext, ICoreObject coreObject);
    }

    /// <summary>
    /// The editor area: each frame is a tab, visible while selected. A frame shown by a command is
    /// selected after the command returns.
    /// </summary>
    public class EditorFrameGroup : IEditorFrameGroup, IFrameCreator
    {
        private readonly Dictionary<string, Type> m_Starters = new Dictionary<string, Type>();
        private readonly IWorkingContext m_WorkingContext;
        private TabPage m_PendingSelection;

        public EditorFrameGroup(TabControl tabs, IWorkingContext workingContext)
        {
            Tabs = tabs;
            m_WorkingContext = workingContext;
        }

        public TabControl Tabs { get; }

        public void RegisterView(string viewId, Type starterType) => m_Starters[viewId] = starterType;

        public object Show(string viewId, object coreObject)
        {
            if (!m_Starters.TryGetValue(viewId, out Type starterType))
            {
                return null;
            }
            IViewStarter starter = (IViewStarter)Activator.CreateInstance(starterType);
            starter.Start(m_WorkingContext, coreObject as ICoreObject);
            Control control = starter.Control;
            control.Dock = DockStyle.Fill;
            TabPage page = new TabPage(control.Name) { AutoScroll = true };
            page.Controls.Add(control);
            ViewFrame frame = new ViewFrame(starter, page);
            Tabs.Selected += (sender, e) => frame.OnSelectionChanged();
            Tabs.Deselected += (sender, e) => frame.OnSelectionChanged();
            Tabs.TabPages.Add(page);
            if (m_PendingSelection == null)
            {
                m_PendingSelection = page;
                Tabs.BeginInvoke((MethodInvoker)SelectPending);
            }
            return frame;
        }

        private void SelectPending()
        {
            Tabs.SelectedTab = m_PendingSelection;
            m_PendingSelection = null;
        }

        private class ViewFrame : IViewFrame
        {
            private readonly TabPage m_Page;
            private bool m_Visible;

            public ViewFrame(object view, TabPage page)
            {
                View = view;
                m_Page = page;
            }

            public object View { get; }

            public bool Visible => m_Visible;

            public event EventHandler VisibleChanged;

            internal void OnSelectionChanged()
            {
                bool visible = m_Page.Parent is TabControl tabs && tabs.SelectedTab == m_Page;
                if (visible != m_Visible)
                {
                    m_Visible = visible;
                    VisibleChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
