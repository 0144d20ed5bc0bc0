/*
 * Runs the title menu to its end, disposes it, then starts the main game; any way out of the menu
 * leads on to Game1.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Testgame
{
    public static class Program
    {

        [STAThread]
        
        static void Main()
        {
            // erst Hauptmenu starten
            Hauptmenu hauptmenu = new Hauptmenu();
            hauptmenu.Run();
            hauptmenu.Dispose();

            // danach das Spiel starten
            Game1 game1 = new Game1();
            game1.Run();
        }


    }


}
