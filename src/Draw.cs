/*
 * Renders one frame of the zoo screen from a Zoo object inside a single SpriteBatch Begin/End
 * pair. It draws the background grass first. For each enclosure plot it then draws scenery and
 * animal sprites chosen by Tierart and Anzahltiere, followed by the fence and water/food numbers
 * when the plot is occupied. Occupied kiosks and the text interface come last. The textures and
 * fonts are public fields that must be assigned before DrawEverything runs, and the order of the
 * draw calls is the layering order.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Testgame
{
    class Draw
    {
        /// <summary>
        /// Textures are drawn unscaled with their top-left corner at the computed position;
        /// Color.White leaves their colours untinted.
        /// </summary>
        public Texture2D grasTexture;
        public Texture2D sandTexture;
        public Texture2D buildfence;
        public Texture2D buildkiosk;
        public Texture2D deer;
        public Texture2D deer2;
        public Texture2D rabbit;
        public Texture2D rabbit2;
        public Texture2D rabbit3;
        public Texture2D wolf;
        public Texture2D wolf2;
        public Texture2D lion;
        public Texture2D lion2;
        public Texture2D lion3;
        public Texture2D lion4;
        public Texture2D tree;
        public Texture2D tree2;
        public Texture2D farn;
        public Texture2D bush;
        public Texture2D bush2;
        public Texture2D cactus;
        /// <summary>
        /// Geldfont is used only for the money amount, Namefont only for the zoo name, and
        /// Secondaryfont for every other label, including the per-plot water and food numbers.
        /// </summary>
        public SpriteFont Geldfont;
        public SpriteFont Secondaryfont;
        public SpriteFont Namefont;

        /// <summary>
        /// kiosk is a multiplier used only in the displayed Einnahmen figure. Every element of
        /// Zoo.Bauplaetze and Zoo.Kioskplaetze is dereferenced, so neither array may contain null
        /// entries.
        /// </summary>
        public void DrawEverything(SpriteBatch _spriteBatch, Zoo Zoo, int kiosk)
        {
            // Begin with no arguments uses deferred sorting, so sprites appear in call order, each
            // new one on top of those already drawn, and nothing reaches the screen until End.
            _spriteBatch.Begin();

            //Draw Gras
            Vector2 Gras = new Vector2(0, 0);
            // Grass is drawn first at the origin so that everything else is painted over it.
            _spriteBatch.Draw(grasTexture, Gras, Color.White);
            //Draw Bauplaetze
            for (int i = 0; i < Zoo.Bauplaetze.Length; i++)
            {
                //Draw Pflanzen und Garnierung
                if (Zoo.Bauplaetze[i].Tierart == 1)
                {
                    // Tierart 1 draws rabbit scenery. All offsets are relative to the plot's
                    // top-left posX/posY; for example, a plot at (400, 200) puts this tree at
                    // (530, 320).
                    Vector2 tree = new Vector2(Zoo.Bauplaetze[i].posX + 130, Zoo.Bauplaetze[i].posY + 120);
                    _spriteBatch.Draw(tree2, tree, Color.White);
                    Vector2 farn = new Vector2(Zoo.Bauplaetze[i].posX + 120, Zoo.Bauplaetze[i].posY + 40);
                    _spriteBatch.Draw(this.farn, farn, Color.White);
                    Vector2 bush = new Vector2(Zoo.Bauplaetze[i].posX + 100, Zoo.Bauplaetze[i].posY + 60);
                    _spriteBatch.Draw(this.farn, bush, Color.White);
                    Vector2 bush2 = new Vector2(Zoo.Bauplaetze[i].posX + 140, Zoo.Bauplaetze[i].posY + 60);
                    _spriteBatch.Draw(this.farn, bush2, Color.White);
                    // Animal sprites are gated by cumulative thresholds: Anzahltiere 2 draws the
                    // first two rabbits, and any count above 3 still shows only three.
                    if (Zoo.Bauplaetze[i].Anzahltiere > 0)
                    {
                        Vector2 rabbit1 = new Vector2(Zoo.Bauplaetze[i].posX + 60, Zoo.Bauplaetze[i].posY + 90);
                        _spriteBatch.Draw(rabbit, rabbit1, Color.White);
                    }
                    if (Zoo.Bauplaetze[i].Anzahltiere > 1)
                    {
                        Vector2 rabbit2 = new Vector2(Zoo.Bauplaetze[i].posX + 200, Zoo.Bauplaetze[i].posY + 110);
                        _spriteBatch.Draw(this.rabbit3, rabbit2, Color.White);
                    }
                    if (Zoo.Bauplaetze[i].Anzahltiere > 2)
                    {
                        Vector2 rabbit3 = new Vector2(Zoo.Bauplaetze[i].posX + 180, Zoo.Bauplaetze[i].posY + 90);
                        _spriteBatch.Draw(this.rabbit2, rabbit3, Color.White);
                    }
                }
                // Tierart 2 shows wolves; at most two wolf sprites appear, however large
                // Anzahltiere is.
                if (Zoo.Bauplaetze[i].Tierart == 2)
                {
                    Vector2 bush = new Vector2(Zoo.Bauplaetze[i].posX + 100, Zoo.Bauplaetze[i].posY + 80);
                    _spriteBatch.Draw(this.bush, bush, Color.White);
                    Vector2 bush2 = new Vector2(Zoo.Bauplaetze[i].posX + 150, Zoo.Bauplaetze[i].posY + 130);
                    _spriteBatch.Draw(this.bush, bush2, Color.White);
                    Vector2 bush3 = new Vector2(Zoo.Bauplaetze[i].posX + 120, Zoo.Bauplaetze[i].posY + 40);
                    _spriteBatch.Draw(this.bush2, bush3, Color.White);
                    Vector2 bush4 = new Vector2(Zoo.Bauplaetze[i].posX + 80, Zoo.Bauplaetze[i].posY + 110);
                    _spriteBatch.Draw(this.bush, bush4, Color.White);
                    Vector2 bush5 = new Vector2(Zoo.Bauplaetze[i].posX + 180, Zoo.Bauplaetze[i].posY + 80);
                    _spriteBatch.Draw(this.bush2, bush5, Color.White);
                    if (Zoo.Bauplaetze[i].Anzahltiere > 0)
                    {
                        Vector2 wolf1 = new Vector2(Zoo.Bauplaetze[i].posX + 130, Zoo.Bauplaetze[i].posY + 60);
                        _spriteBatch.Draw(wolf, wolf1, Color.White);
                    }
                    if (Zoo.Bauplaetze[i].Anzahltiere > 1)
                    {
                        Vector2 wolf2 = new Vector2(Zoo.Bauplaetze[i].posX + 200, Zoo.Bauplaetze[i].posY + 110);
                        _spriteBatch.Draw(this.wolf2, wolf2, Color.White);
                    }
                }
                // Tierart 3 shows deer, again capped at two visible sprites.
                if (Zoo.Bauplaetze[i].Tierart == 3)
                {
                    Vector2 tree = new Vector2(Zoo.Bauplaetze[i].posX + 130, Zoo.Bauplaetze[i].posY + 120);
                    _spriteBatch.Draw(this.tree, tree, Color.White);
                    Vector2 bush = new Vector2(Zoo.Bauplaetze[i].posX + 120, Zoo.Bauplaetze[i].posY + 40);
                    _spriteBatch.Draw(this.bush, bush, Color.White);
                    if (Zoo.Bauplaetze[i].Anzahltiere > 0)
                    {
                        Vector2 deer1 = new Vector2(Zoo.Bauplaetze[i].posX + 50, Zoo.Bauplaetze[i].posY + 80);
                        _spriteBatch.Draw(deer, deer1, Color.White);
                    }
                    if (Zoo.Bauplaetze[i].Anzahltiere > 1)
                    {
                        Vector2 deer2 = new Vector2(Zoo.Bauplaetze[i].posX + 200, Zoo.Bauplaetze[i].posY + 110);
                        _spriteBatch.Draw(this.deer2, deer2, Color.White);
                    }
                }
                if (Zoo.Bauplaetze[i].Tierart == 4)
                {
                    // Sand is drawn first at the plot origin so the cacti and lions placed
                    // afterwards sit on top of it. This is the only branch that covers the grass
                    // under a plot.
                    Vector2 sand = new Vector2(Zoo.Bauplaetze[i].posX, Zoo.Bauplaetze[i].posY);
                    _spriteBatch.Draw(sandTexture, sand, Color.White);
                    Vector2 cactus = new Vector2(Zoo.Bauplaetze[i].posX + 160, Zoo.Bauplaetze[i].posY + 120);
                    _spriteBatch.Draw(this.cactus, cactus, Color.White);
                    Vector2 cactus2 = new Vector2(Zoo.Bauplaetze[i].posX + 140, Zoo.Bauplaetze[i].posY + 40);
                    _spriteBatch.Draw(this.cactus, cactus2, Color.White);
                    Vector2 cactus3 = new Vector2(Zoo.Bauplaetze[i].posX + 80, Zoo.Bauplaetze[i].posY + 80);
                    _spriteBatch.Draw(this.cactus, cactus3, Color.White);
                    // Lions allow up to four sprites, one more for each threshold from above 0 to
                    // above 3.
                    if (Zoo.Bauplaetze[i].Anzahltiere > 0)
                    {
                        Vector2 lion1 = new Vector2(Zoo.Bauplaetze[i].posX + 160, Zoo.Bauplaetze[i].posY + 60);
                        _spriteBatch.Draw(lion, lion1, Color.White);
                    }
                    if (Zoo.Bauplaetze[i].Anzahltiere > 1)
                    {
                        Vector2 lion2 = new Vector2(Zoo.Bauplaetze[i].posX + 90, Zoo.Bauplaetze[i].posY + 60);
                        _spriteBatch.Draw(lion3, lion2, Color.White);
                    }
                    if (Zoo.Bauplaetze[i].Anzahltiere > 2)
                    {
                        Vector2 lion3 = new Vector2(Zoo.Bauplaetze[i].posX + 60, Zoo.Bauplaetze[i].posY + 110);
                        _spriteBatch.Draw(lion2, lion3, Color.White);
                    }
                    if (Zoo.Bauplaetze[i].Anzahltiere > 3)
                    {
                        Vector2 lion4 = new Vector2(Zoo.Bauplaetze[i].posX + 200, Zoo.Bauplaetze[i].posY + 110);
                        _spriteBatch.Draw(this.lion4, lion4, Color.White);
                    }
                }
                //Draw Zaun und Futter/Wasserstand
                if (Zoo.Bauplaetze[i].gehegeBelegt == true)
                {
                    // Occupied plots get the fence after their scenery and animals, so it overlays
                    // them, and a plot with Tierart 0 shows only the fence. The Tierart branches
                    // above do not check gehegeBelegt, so an unoccupied plot with a Tierart still
                    // draws its scenery and animals, just without fence or levels.
                    Vector2 build = new Vector2(Zoo.Bauplaetze[i].posX, Zoo.Bauplaetze[i].posY);
                    _spriteBatch.Draw(this.buildfence, build, Color.White);
                    // Water and food are printed 15 pixels left of the plot and 40 pixels apart
                    // vertically, each as a colon followed by the number.
                    Vector2 level = new Vector2(Zoo.Bauplaetze[i].posX - 15, Zoo.Bauplaetze[i].posY + 80);
                    _spriteBatch.DrawString(Secondaryfont, ":" + Zoo.Bauplaetze[i].Wasser, level, Color.Black);
                    Vector2 level2 = new Vector2(Zoo.Bauplaetze[i].posX - 15, Zoo.Bauplaetze[i].posY + 120);
                    _spriteBatch.DrawString(Secondaryfont, ":" + Zoo.Bauplaetze[i].Futter, level2, Color.Black);
                }
            }
            //Draw Kiosk
            for (int i = 0; i < Zoo.Kioskplaetze.Length; i++)
            {
                // Only occupied kiosk slots draw anything; empty slots leave whatever is already
                // underneath.
                if (Zoo.Kioskplaetze[i].kioskBelegt == true)
                {
                    Vector2 buildkiosk = new Vector2(Zoo.Kioskplaetze[i].posX, Zoo.Kioskplaetze[i].posY);
                    _spriteBatch.Draw(this.buildkiosk, buildkiosk, Color.White);
                }
            }
            //DrawInterfaceUi
                Vector2 Geld = new Vector2(360, 30);
                // Concatenating with an empty string turns Geld into its text form for DrawString.
                _spriteBatch.DrawString(Geldfont, Zoo.Geld + "", Geld, Color.Red);
                Vector2 Besucher = new Vector2(70, 300);
                _spriteBatch.DrawString(Secondaryfont, "Besucher: " + Zoo.Besucher, Besucher, Color.Black);
                Vector2 Attraktivitaet = new Vector2(40, 410);
                _spriteBatch.DrawString(Secondaryfont, "Attraktivitaet: " + Zoo.Attraktivitaet, Attraktivitaet, Color.Black);
                Vector2 Einnahmen = new Vector2(40, 520);
                // Einnahmen is computed here, not read from Zoo: visitors times kiosk, minus six
                // per Mitarbeiter. For example, 50 visitors, kiosk 3 and 4 staff give 150 - 24 =
                // 126; the result goes negative when staff costs exceed the visitor term.
                _spriteBatch.DrawString(Secondaryfont, "Einnahmen: " + ((Zoo.Besucher * kiosk) - (Zoo.Mitarbeiter * 6)), Einnahmen, Color.Black);
                Vector2 Mitarbeiter = new Vector2(1000, 30);
                _spriteBatch.DrawString(Secondaryfont, "Mitarbeiter: " + Zoo.Mitarbeiter, Mitarbeiter, Color.Black);
                Vector2 Name = new Vector2(100, 30);
                // All interface text uses fixed screen coordinates, from the name at (100, 30) to
                // Mitarbeiter at x = 1000, independent of window size.
                _spriteBatch.DrawString(Namefont, Zoo.Name + "", Name, Color.Red);

            // End submits all queued sprites and strings from this frame; it must pair with the
            // Begin above before another Begin on this batch.
            _spriteBatch.End();
        }
    }
}
