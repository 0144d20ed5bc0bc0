/*
 * Runs the menu and the game in real windows and checks their jobs from inside the frame loop.
 * Spielen adds a Skript component to the game, clears Myra's cached device state, and blocks in
 * Run until the script asks to stop or the game exits by itself. After each drawn frame the script
 * reads back-buffer pixels, inspects or clicks Myra widgets, or sets fields on zoo and update to
 * force a day. The assembly-wide attribute in RegelnTests keeps these windowed runs one after
 * another. Game1 runs get their name dialog cancelled on frame 1 unless the test drives that
 * dialog itself.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Myra;
using Myra.Graphics2D;
using Myra.Graphics2D.UI;
using Xunit;

namespace Testgame.Tests
{
    /// <summary>
    /// The menu's and the game's jobs, each game run in a window (under Xvfb) as Program runs it,
    /// with a script that acts after each drawn frame.
    /// </summary>
    public class SpielTests
    {
        /// <summary>
        /// Game1.Draw calls base.Draw after the park and the desktop are rendered, so this
        /// component's Draw sees the finished frame before it is presented.
        /// </summary>
        private class Skript : DrawableGameComponent
        {
            private readonly Func<int, bool> schritt;
            /// <summary>
            /// Counts drawn frames. The first call sees 1, so scripts can act on exact frame
            /// numbers.
            /// </summary>
            private int bild;

            public Skript(Game game, Func<int, bool> schritt) : base(game)
            {
                this.schritt = schritt;
            }

            public override void Draw(GameTime gameTime)
            {
                // The 600-frame cap ends a run whose script keeps returning false and whose game
                // never exits. Tests that wait for a self-exit assert a much lower frame count, so
                // hitting the cap fails them.
                if (++bild > 600 || schritt(bild))
                    Game.Exit();
            }
        }

        /// <summary>
        /// Runs the game until the script returns true or the game ends by itself.
        /// </summary>
        private static void Spielen(Game spiel, Func<int, bool> schritt)
        {
            // The component is added before Run, so the script also runs on the first frame.
            spiel.Components.Add(new Skript(spiel, schritt));
            // Program runs one menu and one Game1; Myra keeps an earlier game's button images and
            // its desktops' rasterizer state, bound to a device that is gone.
            MyraEnvironment.DefaultAssetManager.ClearCache();
            // Myra keeps this rasterizer state in a private static field. Setting the field to
            // null keeps the next desktop from using a state bound to the previous test's disposed
            // device.
            typeof(RenderContext).GetField("_uiRasterizerState", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Hauptmenu releases its GL context itself; Game1 here likewise, for the next game.
            if (spiel is Game1)
                spiel.Exiting += (s, a) => spiel.GraphicsDevice.Dispose();
            // Run blocks until Exit. Dispose then releases the game before the next test creates
            // one.
            spiel.Run();
            spiel.Dispose();
        }

        /// <summary>
        /// Runs Game1 with its name dialog cancelled on the first frame.
        /// </summary>
        private static Game1 Spielen(Func<Game1, int, bool> schritt)
        {
            // The name dialog is modal, and Game1 halts its day clock while one is open.
            // Cancelling it on frame 1, before the script acts, leaves the clock running and the
            // name as "NoName". Single also checks that exactly one dialog is open at start.
            var spiel = new Game1();
            Spielen(spiel, bild =>
            {
                if (bild == 1)
                    Dialoge(spiel).Single().ButtonCancel.DoClick();
                return schritt(spiel, bild);
            });
            return spiel;
        }

        /// <summary>
        /// Reads a breite x hoehe rectangle of the current back buffer into a flat array, row by
        /// row.
        /// </summary>
        private static Color[] Bildpunkte(Game spiel, int x, int y, int breite = 1, int hoehe = 1)
        {
            Color[] punkte = new Color[breite * hoehe];
            spiel.GraphicsDevice.GetBackBufferData(new Rectangle(x, y, breite, hoehe), punkte, 0, punkte.Length);
            return punkte;
        }

        /// <summary>
        /// A pixel counts as text when R+G+B is below 150. Black (0,0,0) sums to 0 and counts,
        /// while Gras (106,168,79) sums to 353 and does not.
        /// </summary>
        private static bool Schrift(Game spiel, int x, int y, int breite, int hoehe) =>
            Bildpunkte(spiel, x, y, breite, hoehe).Any(c => c.R + c.G + c.B < 150);

        /// <summary>
        /// Index 0 is the button that leads on to Game1, as StartOderEscapeFuehrenZuGame1 relies
        /// on.
        /// </summary>
        private static ImageButton[] Menueknoepfe(Hauptmenu menu) => ((Grid)menu._desktop.Root).Widgets.OfType<ImageButton>().ToArray();

        /// <summary>
        /// Game1 adds each plot's buttons in plot order, so nr selects the plot or kiosk place by
        /// its id. For example, Knopf(spiel, "W", 1) is the water button of plot 1.
        /// </summary>
        private static TextButton Knopf(Game1 spiel, string text, int nr = 0) =>
            ((Panel)spiel._desktop.Root).Widgets.OfType<TextButton>().Where(k => k.Text == text).ElementAt(nr);

        private static Dialog[] Dialoge(Game1 spiel) => spiel._desktop.Widgets.OfType<Dialog>().ToArray();

        /// <summary>
        /// Both the name dialog and the animal dialog hold their fields in a HorizontalStackPanel.
        /// Single fails if a type appears more than once.
        /// </summary>
        private static T Feld<T>(Dialog dialog) => ((HorizontalStackPanel)dialog.Content).Widgets.OfType<T>().Single();

        /// <summary>
        /// The grass colour under the park. A sampled pixel that differs from it shows something
        /// was drawn on top.
        /// </summary>
        private static readonly Color Gras = new Color(0x6a, 0xa8, 0x4f);

        [Fact]
        public void MenueZeigtHintergrundUndDreiKnoepfe()
        {
            var menu = new Hauptmenu();
            Color hintergrund = default, start = default;
            int knoepfe = 0;
            Spielen(menu, bild =>
            {
                // The callback runs on every frame, so these values end up holding what frame 2
                // drew.
                hintergrund = Bildpunkte(menu, 10, 10)[0];
                start = Bildpunkte(menu, 600, 390)[0];
                knoepfe = Menueknoepfe(menu).Count(k => k.Visible && k.Image != null);
                return bild == 2;
            });
            Assert.Equal(new Color(0xe8, 0xdc, 0xb5), hintergrund);
            Assert.Equal(new Color(0x3a, 0x7d, 0x44), start);
            Assert.Equal(3, knoepfe);
        }

        [Theory]
        [InlineData(1, new[] { true, true, true, true, true })]
        [InlineData(2, new[] { true, true, true, false, false })]
        public void CreditsUndImpressumZeigenIhreZeilen(int knopf, bool[] erwartet)
        {
            var menu = new Hauptmenu();
            bool[] zeilen = null, sichtbar = null;
            Spielen(menu, bild =>
            {
                if (bild == 1)
                    Menueknoepfe(menu)[knopf].DoClick();
                // Die fuenf Zeilen ab (200, 450), 50 Pixel auseinander
                zeilen = Enumerable.Range(0, 5).Select(i => Schrift(menu, 200, 455 + 50 * i, 400, 25)).ToArray();
                sichtbar = Menueknoepfe(menu).Select(k => k.Visible).ToArray();
                return bild == 3;
            });
            // Case 1 shows all five lines; case 2 shows only the first three.
            Assert.Equal(erwartet, zeilen);
            // After either click, only the first menu button remains visible.
            Assert.Equal(new[] { true, false, false }, sichtbar);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void StartOderEscapeFuehrenZuGame1(bool escape)
        {
            // As Program does: the menu runs and is disposed, then Game1 runs in this process.
            var menu = new Hauptmenu();
            int bilder = 0;
            Spielen(menu, bild =>
            {
                bilder = bild;
                // xdotool sends a real key press to the Xvfb display and holds Escape for 0.3
                // seconds, so the game's input polling is sure to see it.
                if (bild == 2 && escape)
                    Process.Start("xdotool", "keydown Escape sleep 0.3 keyup Escape");
                else if (bild == 2)
                    Menueknoepfe(menu)[0].DoClick();
                // Always returns false, so the menu has to close itself. The 300-frame bound below
                // shows it did so before the 600-frame cap.
                return false;
            });
            Assert.InRange(bilder, 2, 300);

            Color gras = default;
            // A second game in the same process must still draw grass. This checks the device and
            // cache resets in Spielen.
            Spielen((spiel, bild) =>
            {
                gras = Bildpunkte(spiel, 10, 790)[0];
                return bild == 2;
            });
            Assert.Equal(Gras, gras);
        }

        [Fact]
        public void ParkWirdUnterDemDesktopGezeichnet()
        {
            var spiel = new Game1();
            Color dialog = default;
            bool[] texte = null;
            Spielen(spiel, bild =>
            {
                // The name dialog stays open here, so the centre pixel lies on the dialog, not on
                // the park.
                dialog = Bildpunkte(spiel, 640, 400)[0];
                // Geld, Name, Besucher, Attraktivitaet, Einnahmen, Mitarbeiter
                texte = new[] { (360, 30), (100, 30), (70, 300), (40, 410), (40, 520), (1000, 30) }
                    .Select(p => Bildpunkte(spiel, p.Item1, p.Item2, 100, 30).Any(c => c != Gras)).ToArray();
                return bild == 2;
            });
            Assert.DoesNotContain(false, texte);
            Assert.NotEqual(Gras, dialog);
        }

        [Theory]
        [InlineData("Tierpark", true, "Tierpark")]
        [InlineData("", true, "NoName")]
        [InlineData(null, true, "NoName")]
        [InlineData("Tierpark", false, "NoName")]
        public void NamensdialogBeimStart(string eingabe, bool ok, string erwartet)
        {
            var spiel = new Game1();
            Spielen(spiel, bild =>
            {
                Dialog dialog = Dialoge(spiel).Single();
                // Empty and null input both yield "NoName", as does Cancel whatever was typed.
                Feld<TextBox>(dialog).Text = eingabe;
                (ok ? dialog.ButtonOk : dialog.ButtonCancel).DoClick();
                return true;
            });
            Assert.Equal(erwartet, spiel.zoo.Name);
        }

        [Fact]
        public void GehegeBauen()
        {
            bool zaun = false, stand = false, bauen = true, gebaut = false;
            Game1 spiel = Spielen((spiel, bild) =>
            {
                if (bild == 1)
                    Knopf(spiel, "Gehege bauen", 4).DoClick();
                // The fence colour and the dark digits in a 30x60 box are read on frame 2, after
                // the build on frame 1 has been drawn.
                zaun = Bildpunkte(spiel, 642, 352)[0] == new Color(0x6b, 0x42, 0x26);
                stand = Schrift(spiel, 625, 430, 30, 60);
                bauen = Knopf(spiel, "Gehege bauen", 4).Visible;
                gebaut = new[] { "Tiere kaufen", "W", "F" }.All(text => Knopf(spiel, text, 4).Visible);
                return bild == 2;
            });
            Assert.True(spiel.zoo.Bauplaetze[4].gehegeBelegt);
            Assert.Equal(500, spiel.zoo.Geld);
            Assert.True(zaun && stand && gebaut);
            Assert.False(bauen);
        }

        [Fact]
        public void TiereKaufenJederArt()
        {
            // Erstes Tier jeder Art (Hasen, Woelfe, Rehe, Loewen): Platz im Gehege und Farbe
            int[,] platz = { { 60, 90 }, { 130, 60 }, { 50, 80 }, { 160, 60 } };
            Color[] farbe = { new Color(0xf5, 0xf5, 0xf5), new Color(0x70, 0x70, 0x70), new Color(0x8b, 0x5a, 0x2b), new Color(0xe6, 0x91, 0x38) };
            Color[] gesehen = new Color[4];
            int geld = 0;
            Game1 spiel = Spielen((spiel, bild) =>
            {
                if (bild == 1)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        Knopf(spiel, "Gehege bauen", i).DoClick();
                        Knopf(spiel, "Tiere kaufen", i).DoClick();
                        Dialog dialog = Dialoge(spiel).Single();
                        // Combo index i buys kind i+1, so plots 0 to 3 receive kinds 1 to 4.
                        Feld<ComboBox>(dialog).SelectedIndex = i;
                        Feld<SpinButton>(dialog).Value = 2;
                        dialog.ButtonOk.DoClick();
                    }
                    // Opening the dialog and pressing Cancel buys nothing. Reading geld afterwards
                    // proves it.
                    Knopf(spiel, "Tiere kaufen", 0).DoClick();
                    Dialoge(spiel).Single().ButtonCancel.DoClick();
                    geld = spiel.zoo.Geld;
                }
                for (int i = 0; i < 4; i++)
                    gesehen[i] = Bildpunkte(spiel, spiel.zoo.Bauplaetze[i].posX + platz[i, 0] + 5, spiel.zoo.Bauplaetze[i].posY + platz[i, 1] + 5)[0];
                return bild == 2;
            });
            Assert.Equal(new[] { 1, 2, 3, 4 }, spiel.zoo.Bauplaetze.Take(4).Select(p => p.Tierart));
            Assert.All(spiel.zoo.Bauplaetze.Take(4), p => Assert.Equal(2, p.Anzahltiere));
            // Each animal costs 20 times its kind number: 1000 - 2000 - 10*2*20 = -1400.
            Assert.Equal(1000 - 4 * 500 - (1 + 2 + 3 + 4) * 2 * 20, geld);
            Assert.Equal(farbe, gesehen);
        }

        [Fact]
        public void WasserUndFutterAuffuellen()
        {
            Game1 spiel = Spielen((spiel, bild) =>
            {
                // Returns true on the first frame, so these clicks run once.
                Knopf(spiel, "Gehege bauen", 1).DoClick();
                spiel.zoo.Bauplaetze[1].hungert = true;
                Knopf(spiel, "W", 1).DoClick();
                Knopf(spiel, "F", 1).DoClick();
                return true;
            });
            Assert.Equal(60, spiel.zoo.Bauplaetze[1].Wasser);
            Assert.Equal(60, spiel.zoo.Bauplaetze[1].Futter);
            Assert.False(spiel.zoo.Bauplaetze[1].hungert);
            // Building costs 500. Filling both water and food costs 60 together and leaves both at
            // 60.
            Assert.Equal(1000 - 500 - 60, spiel.zoo.Geld);
        }

        [Fact]
        public void KioskBauenBringtEinnahmen()
        {
            Color kiosk = default;
            bool sichtbar = true;
            Game1 spiel = Spielen((spiel, bild) =>
            {
                if (bild == 1)
                {
                    Knopf(spiel, "Kiosk bauen", 2).DoClick();
                    sichtbar = Knopf(spiel, "Kiosk bauen", 2).Visible;
                }
                if (bild == 2)
                {
                    // Kiosk pixels are read on frame 2, after frame 1's build has been drawn.
                    kiosk = Bildpunkte(spiel, spiel.zoo.Kioskplaetze[2].posX + 5, 625)[0];
                    // Ohne Tiere bleiben die Besucher, und der naechste Tag beginnt jetzt
                    spiel.zoo.Besucher = 50;
                    // Setting deltaTime to a full day makes frame 3's Update run Tag. With no
                    // animals the attractiveness is 0, so visitors stay at 50, and one kiosk with
                    // no staff earns 50 * 1 = 50.
                    spiel.update.deltaTime = spiel.update.abstaende;
                }
                return bild == 3;
            });
            Assert.True(spiel.zoo.Kioskplaetze[2].kioskBelegt);
            Assert.Equal(1, spiel.kiosk);
            Assert.False(sichtbar);
            Assert.Equal(new Color(0xc0, 0x39, 0x2b), kiosk);
            Assert.Equal(1000 - 200 + 50, spiel.zoo.Geld);
        }

        [Fact]
        public void MitarbeiterEinstellenUndEntlassen()
        {
            int eingestellt = 0;
            Game1 spiel = Spielen((spiel, bild) =>
            {
                Knopf(spiel, "+").DoClick();
                Knopf(spiel, "+").DoClick();
                eingestellt = spiel.zoo.Mitarbeiter;
                for (int i = 0; i < 3; i++)
                    Knopf(spiel, "-").DoClick();
                return true;
            });
            Assert.Equal(2, eingestellt);
            Assert.Equal(0, spiel.zoo.Mitarbeiter);
            Assert.Equal(800, spiel.zoo.Geld);
        }

        [Fact]
        public void TagesuhrStehtBeiDialogUndTicktSonst()
        {
            var spiel = new Game1();
            float beiDialog = -1;
            Spielen(spiel, bild =>
            {
                // Frames 1 to 19 keep the name dialog open, since this overload does not cancel
                // it. deltaTime must therefore still be 0 at frame 20.
                if (bild == 20)
                {
                    beiDialog = spiel.update.deltaTime;
                    Dialoge(spiel).Single().ButtonCancel.DoClick();
                    // Frame 21's Update runs Tag. Two animals of kind 2 give an attractiveness of
                    // 2*2*10 = 40, and food drops from 50 to 46 with no staff.
                    spiel.zoo.Tierekaufen(0, 2, 2);
                    spiel.update.deltaTime = spiel.update.abstaende;
                }
                return bild == 21;
            });
            Assert.Equal(0, beiDialog);
            // Tick resets deltaTime to 0, and at most one frame's elapsed time is added
            // afterwards.
            Assert.InRange(spiel.update.deltaTime, 0, 0.1f);
            Assert.Equal(2 * 2 * 10, spiel.zoo.Attraktivitaet);
            Assert.Equal(46, spiel.zoo.Bauplaetze[0].Futter);
            Assert.InRange(spiel.zoo.Besucher, 1, 7);
        }

        [Fact]
        public void MangelMeldetUndKostetEinTier()
        {
            string titel = null;
            Game1 spiel = Spielen((spiel, bild) =>
            {
                if (bild == 1)
                {
                    // Plot 3 gets 4 lions with no food. The next day's Tick reports -1, and Tag
                    // then shows "Kein Futter", marks the plot as hungry and removes one animal (4
                    // to 3).
                    spiel.zoo.Tierekaufen(3, 4, 4);
                    spiel.zoo.Bauplaetze[3].Futter = 0;
                    spiel.update.deltaTime = spiel.update.abstaende;
                }
                if (bild == 2)
                    titel = Dialoge(spiel).Single().Title;
                // The message stays open until frame 30. The day clock must not advance in that
                // time, or Tick would repeat the message.
                return bild == 30;
            });
            Assert.Equal("Kein Futter", titel);
            Assert.True(spiel.zoo.Bauplaetze[3].hungert);
            Assert.Equal(3, spiel.zoo.Bauplaetze[3].Anzahltiere);
            Assert.Equal(1, spiel.update.ToteTiere);
            // Die Uhr steht, solange die Meldung offen ist
            Assert.InRange(spiel.update.deltaTime, 0, 0.1f);
        }

        [Theory]
        [InlineData(20000, 0, "Sieg")]
        [InlineData(-2000, 0, "Niederlage")]
        [InlineData(0, 4, "Niederlage")]
        public void EndmeldungBeendetDasSpiel(int geld, int toteTiere, string titel)
        {
            int bilder = 0;
            Spielen((spiel, bild) =>
            {
                bilder = bild;
                if (bild == 1)
                {
                    spiel.zoo.Geld = geld;
                    spiel.update.ToteTiere = toteTiere;
                    spiel.update.deltaTime = spiel.update.abstaende;
                }
                if (bild == 3)
                    Dialoge(spiel).Last(d => d.Title == titel).ButtonOk.DoClick();
                return false;
            });
            Assert.InRange(bilder, 3, 10);
        }

        [Fact]
        public void KonkurswarnungNurEinmal()
        {
            int warnungen = 0;
            Game1 spiel = Spielen((spiel, bild) =>
            {
                // Odd frames force a day at -1500. Even frames count and close the newest dialog,
                // so the next forced day is not held back by an open modal. Two such days must
                // produce one warning and no exit.
                if (bild % 2 == 1)
                {
                    spiel.zoo.Geld = -1500;
                    spiel.update.deltaTime = spiel.update.abstaende;
                }
                else
                {
                    warnungen += Dialoge(spiel).Count(d => d.Title == "Konkurs");
                    Dialoge(spiel).LastOrDefault()?.ButtonOk.DoClick();
                }
                return bild == 4;
            });
            Assert.Equal(1, warnungen);
            Assert.False(spiel.update.exit);
        }
    }
}
