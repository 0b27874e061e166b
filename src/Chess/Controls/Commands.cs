using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Chess.Controls
{
    /// <summary>
    /// Something a user clicks to run a command.
    /// </summary>
    interface MenuElement
    {
        event EventHandler Click;
    }

    /// <summary>
    /// A command that a menu element runs.
    /// </summary>
    delegate void GameCommand();

    /// <summary>
    /// Joins the views' controls to the presenter: commands to clicks, properties to properties.
    /// </summary>
    static class BindingHelper
    {
        public static void BindCommands(Dictionary<MenuElement, GameCommand> commands)
        {
            foreach (KeyValuePair<MenuElement, GameCommand> pair in commands)
                pair.Key.Click += (sender, e) => pair.Value();
        }

        /// <summary>
        /// Binds a control's property to a member of the source.
        /// </summary>
        public static void AddPropertyAttach(Control control, string property, object source, string member)
        {
            control.DataBindings.Add(property, source, member);
        }
    }
}
