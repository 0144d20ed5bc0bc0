using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Myra;
using Myra.Graphics2D.UI;

namespace Testgame
{
    /// <summary>
    /// The game itself, run by Program after the menu. It joins the park (Zoo), its picture (Draw),
    /// the day clock (UpdateCycle) and the name dialog (Name), and gives the player Myra buttons.
    /// </summary>
    public class Game1 : Game
    {
        private GraphicsDeviceManager _graphics;
        private SpriteBatch _spriteBatch;
        public Desktop _desktop;
        internal Zoo zoo = new Zoo();
        internal Draw draw = new Draw();
        internal UpdateCycle update = new UpdateCycle();
        private Name name = new Name();
        // Anzahl gebauter Kioske, multipliziert die Besucher zu Einnahmen
        internal int kiosk = 0;

        public Game1()
        {
            _graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
            // Two rows of three plots and one row of six kiosk places, where Draw expects them.
            zoo.initBau(6);
            zoo.initKiosk(6);
            // Ein Tag dauert 5 Sekunden
            update.abstaende = 5f;
        }

        protected override void Initialize()
        {
            _graphics.IsFullScreen = false;
            // Draw's coordinates are absolute pixels within this 1280x800 back buffer.
            _graphics.PreferredBackBufferWidth = 1280;
            _graphics.PreferredBackBufferHeight = 800;
            _graphics.ApplyChanges();

            base.Initialize();
        }

        protected override void LoadContent()
        {
            _spriteBatch = new SpriteBatch(GraphicsDevice);
            draw.grasTexture = Content.Load<Texture2D>("Asset/Game/Gras");
            draw.sandTexture = Content.Load<Texture2D>("Asset/Game/Sand");
            draw.buildfence = Content.Load<Texture2D>("Asset/Game/Fence");
            draw.buildkiosk = Content.Load<Texture2D>("Asset/Game/Kiosk");
            draw.deer = Content.Load<Texture2D>("Asset/Game/Deer");
            draw.deer2 = Content.Load<Texture2D>("Asset/Game/Deer2");
            draw.rabbit = Content.Load<Texture2D>("Asset/Game/Rabbit");
            draw.rabbit2 = Content.Load<Texture2D>("Asset/Game/Rabbit2");
            draw.rabbit3 = Content.Load<Texture2D>("Asset/Game/Rabbit3");
            draw.wolf = Content.Load<Texture2D>("Asset/Game/Wolf");
            draw.wolf2 = Content.Load<Texture2D>("Asset/Game/Wolf2");
            draw.lion = Content.Load<Texture2D>("Asset/Game/Lion");
            draw.lion2 = Content.Load<Texture2D>("Asset/Game/Lion2");
            draw.lion3 = Content.Load<Texture2D>("Asset/Game/Lion3");
            draw.lion4 = Content.Load<Texture2D>("Asset/Game/Lion4");
            draw.tree = Content.Load<Texture2D>("Asset/Game/Tree");
            draw.tree2 = Content.Load<Texture2D>("Asset/Game/Tree2");
            draw.farn = Content.Load<Texture2D>("Asset/Game/Farn");
            draw.bush = Content.Load<Texture2D>("Asset/Game/Bush");
            draw.bush2 = Content.Load<Texture2D>("Asset/Game/Bush2");
            draw.cactus = Content.Load<Texture2D>("Asset/Game/Cactus");
            draw.Geldfont = Content.Load<SpriteFont>("Asset/Game/Geldfont");
            draw.Secondaryfont = Content.Load<SpriteFont>("Asset/Game/Secondaryfont");
            draw.Namefont = Content.Load<SpriteFont>("Asset/Game/Namefont");
            // The menu had set itself; Myra must use this game's device before the Desktop exists.
            MyraEnvironment.Game = this;

            // Knöpfe liegen frei mit Left und Top auf dem Panel, an den Positionen aus Zoo
            Panel panel = new Panel();
            for (int i = 0; i < zoo.Bauplaetze.Length; i++)
            {
                GehegeKnoepfe(panel, i);
            }
            for (int i = 0; i < zoo.Kioskplaetze.Length; i++)
            {
                KioskKnopf(panel, i);
            }
            // Mitarbeiter einstellen und entlassen, neben der Anzeige bei (1000, 30)
            Knopf(panel, "+", 1180, 30, zoo.Mitarbeiterkaufen);
            Knopf(panel, "-", 1210, 30, zoo.Mitarbeiterverkaufen);

            _desktop = new Desktop();
            _desktop.Root = panel;
            // Zoonamen abfragen
            name.SetName(zoo).ShowModal(_desktop);
        }

        private TextButton Knopf(Panel panel, string text, int x, int y, Action aktion)
        {
            var knopf = new TextButton
            {
                Text = text,
                Left = x,
                Top = y,
            };
            knopf.Click += (s, a) => aktion();
            panel.Widgets.Add(knopf);
            return knopf;
        }

        /// <summary>
        /// A plot starts with only its build button; once built, that gives way to the animal
        /// button and the water and food buttons left of the levels that Draw writes.
        /// </summary>
        private void GehegeKnoepfe(Panel panel, int id)
        {
            Bauplatz platz = zoo.Bauplaetze[id];
            TextButton tiere = Knopf(panel, "Tiere kaufen", platz.posX + 10, platz.posY + 10, () => TiereKaufen(id));
            TextButton wasser = Knopf(panel, "W", platz.posX - 40, platz.posY + 80, () => zoo.Wasserfuellen(id));
            TextButton futter = Knopf(panel, "F", platz.posX - 40, platz.posY + 120, () => zoo.Futterfuellen(id));
            tiere.Visible = wasser.Visible = futter.Visible = false;
            TextButton bauen = null;
            bauen = Knopf(panel, "Gehege bauen", platz.posX + 90, platz.posY + 100, () =>
            {
                zoo.Gehegebauen(id);
                bauen.Visible = false;
                tiere.Visible = wasser.Visible = futter.Visible = true;
            });
        }

        private void KioskKnopf(Panel panel, int id)
        {
            TextButton bauen = null;
            bauen = Knopf(panel, "Kiosk bauen", zoo.Kioskplaetze[id].posX + 20, zoo.Kioskplaetze[id].posY + 60, () =>
            {
                zoo.Kioskbauen(id);
                kiosk++;
                bauen.Visible = false;
            });
        }

        /// <summary>
        /// Shows the dialog for kind and count; the animals are bought only on OK.
        /// </summary>
        private void TiereKaufen(int id)
        {
            Dialog dialog = new Dialog
            {
                Title = "Tiere kaufen:"
            };
            var horizontalStackPanel = new HorizontalStackPanel
            {
                Spacing = 8
            };
            // Tierart 1 bis 4 in dieser Reihenfolge
            var tierart = new ComboBox();
            tierart.Items.Add(new ListItem("Hasen"));
            tierart.Items.Add(new ListItem("Woelfe"));
            tierart.Items.Add(new ListItem("Rehe"));
            tierart.Items.Add(new ListItem("Loewen"));
            tierart.SelectedIndex = 0;
            horizontalStackPanel.Widgets.Add(tierart);
            var anzahl = new SpinButton
            {
                Integer = true,
                Minimum = 1,
                Value = 1,
                Width = 60
            };
            horizontalStackPanel.Widgets.Add(anzahl);
            dialog.Content = horizontalStackPanel;

            dialog.Closed += (sender, args) =>
            {
                if (dialog.Result)
                {
                    zoo.Tierekaufen(id, (int)tierart.SelectedIndex + 1, (int)anzahl.Value);
                }
            };
            dialog.ShowModal(_desktop);
        }

        protected override void Update(GameTime gameTime)
        {
            // Ein Sieg oder eine Niederlage wurde weggeklickt
            if (update.exit)
                Exit();

            // The clock stands still while a dialog is open, so Tick does not repeat its messages.
            if (!_desktop.HasModalWidget)
            {
                update.deltaTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (update.deltaTime >= update.abstaende)
                {
                    Tag();
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// One day: attractiveness from the animals on show, then Tick, then its shortage event.
        /// </summary>
        private void Tag()
        {
            zoo.Attraktivitaet = 0;
            foreach (Bauplatz platz in zoo.Bauplaetze)
            {
                zoo.Attraktivitaet += platz.Tierart * platz.Anzahltiere * 10;
            }
            int ereignis = update.Tick(zoo, _desktop, kiosk);

            Bauplatz gehege = zoo.Bauplaetze[update.EventEnclosure];
            if (ereignis == -1 || ereignis == 0)
            {
                string fehlt = ereignis == -1 ? "Futter" : "Wasser";
                Dialog meldung = Dialog.CreateMessageBox("Kein " + fehlt, "Gehege " + (update.EventEnclosure + 1) + " hat kein " + fehlt + " mehr. Ein Tier ist gestorben.");
                meldung.ShowModal(_desktop);
                gehege.hungert = true;
                gehege.Anzahltiere--;
                update.ToteTiere++;
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            // The park first, then the Myra desktop, so the buttons lie on top.
            GraphicsDevice.Clear(Color.CornflowerBlue);
            draw.DrawEverything(_spriteBatch, zoo, kiosk);
            _desktop.Render();

            base.Draw(gameTime);
        }
    }
}
