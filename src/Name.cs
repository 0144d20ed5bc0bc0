/*
 * Builds a Myra dialog with a label and text box for the zoo's name and returns it unshown; only a
 * positive result writes the entry into Zoo.Name.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Myra;
using Myra.Graphics2D;
using Myra.Graphics2D.UI;
using System;

namespace Testgame
{
    class Name
    {
        public Myra.Graphics2D.UI.Dialog SetName(Zoo Zoo)
        {
            Myra.Graphics2D.UI.Dialog dialog = new Myra.Graphics2D.UI.Dialog
            {
                Title = "Zoonamen eingeben:"
            };
            // Optionen für Dialogfenster
            var horizontalStackPanel = new Myra.Graphics2D.UI.HorizontalStackPanel
            {
                Spacing = 8
            };
            horizontalStackPanel.Proportions.Add(new Myra.Graphics2D.UI.Proportion
            {
                Type = Myra.Graphics2D.UI.ProportionType.Auto
            });
            // Fill lets the text box take the width left after the auto-sized label.
            horizontalStackPanel.Proportions.Add(new Myra.Graphics2D.UI.Proportion
            {
                Type = Myra.Graphics2D.UI.ProportionType.Fill
            });

            var label = new Myra.Graphics2D.UI.Label
            {
                Text = "Name:"
            };
            horizontalStackPanel.Widgets.Add(label);

            var textBox1 = new Myra.Graphics2D.UI.TextBox();
            horizontalStackPanel.Widgets.Add(textBox1);
            dialog.Content = horizontalStackPanel;
            
            dialog.Closed += (sender, args) =>
            {
                // Result is false when the dialog is cancelled, so the current name stays.
                if (!dialog.Result)
                {
                    return;
                }

                // An empty (or untouched) field gives the zoo the default name.
                if (string.IsNullOrEmpty(textBox1.Text))
                {
                    Zoo.Name = "NoName";
                }
                else
                {
                    // Whitespace-only input is not treated as empty and is stored as typed.
                    Zoo.Name = textBox1.Text;
                }
            };

            return dialog;

        }
    }
}
