/*
 * Shows the title menu as its own MonoGame game, run before the main game. LoadContent loads the
 * background and font and builds three Myra image buttons on a desktop. The start button ends this
 * game, while the Credits and Impressum buttons hide the two info buttons and set a flag. Draw
 * reads those flags to write the matching text lines over the background, then renders the Myra
 * desktop on top. Initialize fixes the window at 1280×800 before any content loads.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Myra;
using Myra.Graphics2D.TextureAtlases;
using Myra.Graphics2D.UI;

namespace Testgame
{
    public class Hauptmenu : Game
    {
        private GraphicsDeviceManager _graphics;
        private SpriteBatch _spriteBatch;
        /// <summary>
        /// Created at the end of LoadContent and rendered last in every Draw, so Draw depends on
        /// LoadContent having run first.
        /// </summary>
        public Desktop _desktop;
        private Texture2D mainmenu;
        private SpriteFont Menufont;
        
        /// <summary>
        /// Set by the Credits or Impressum click handlers and read by Draw; nothing here clears
        /// either flag, so once set its text stays for the rest of the menu.
        /// </summary>
        bool credits = false;
        bool impressum = false;
        
        public Hauptmenu()
        {
            _graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
        }

        protected override void Initialize()
        {
            _graphics.IsFullScreen = false;
            _graphics.PreferredBackBufferWidth = 1280;
            _graphics.PreferredBackBufferHeight = 800;
            // ApplyChanges has to come before base.Initialize, which calls LoadContent, so the
            // 1280×800 back buffer exists when content and UI are set up.
            _graphics.ApplyChanges();
            
            base.Initialize();
        }

        protected override void LoadContent()
        {
            _spriteBatch = new SpriteBatch(GraphicsDevice);
            mainmenu = Content.Load<Texture2D>("Asset/Menu/Main_Menu");
            Menufont = Content.Load<SpriteFont>("Asset/Menu/Menufont");
            // Set before the asset manager and widgets below are used, because Myra takes its
            // graphics device from this game.
            MyraEnvironment.Game = this;
            
            // buttonGrid auf Menu - Startpunkt
            Grid buttonGrid = new Grid();
            buttonGrid.RowSpacing = 8;
            buttonGrid.ColumnSpacing = 8;
            // Two auto-sized rows and columns are declared, but no button sets a grid row or
            // column, so all three share the first cell and are offset by their Left and Top
            // values.
            buttonGrid.ColumnsProportions.Add(new Proportion(ProportionType.Auto));
            buttonGrid.ColumnsProportions.Add(new Proportion(ProportionType.Auto));
            buttonGrid.RowsProportions.Add(new Proportion(ProportionType.Auto));
            buttonGrid.RowsProportions.Add(new Proportion(ProportionType.Auto));

            // Start Knopf
            var startbutton = new ImageButton
            {
                Height = 78,
                Width = 395,
                Left = 425,
                Top = 350,
                Background = new Myra.Graphics2D.Brushes.SolidBrush("#00000000"),
                OverBackground = new Myra.Graphics2D.Brushes.SolidBrush("#00000000"),
                Image = MyraEnvironment.DefaultAssetManager.Load<TextureRegion>("Content/Asset/Menu/Start Game.png"),
            };
            // Credits Knopf
            var creditsbutton = new ImageButton
            {
                Height = 78,
                Width = 276,
                Left = 460,
                Top = 450,
                Background = new Myra.Graphics2D.Brushes.SolidBrush("#00000000"),
                OverBackground = new Myra.Graphics2D.Brushes.SolidBrush("#00000000"),
                Image = MyraEnvironment.DefaultAssetManager.Load<TextureRegion>("Content/Asset/Menu/Credits.png"),
            };
            // Impressum Knopf
            var impressumbutton = new ImageButton
            {
                Height = 78,
                Width = 358,
                Left = 425,
                Top = 550,
                Background = new Myra.Graphics2D.Brushes.SolidBrush("#00000000"),
                OverBackground = new Myra.Graphics2D.Brushes.SolidBrush("#00000000"),
                Image = MyraEnvironment.DefaultAssetManager.Load<TextureRegion>("Content/Asset/Menu/Impressum.png"),
            };

            //Klick Aktionen

            // Spiel starten
            startbutton.Click += (s, a) => 
            {
                // Exit ends this game's Run call, so Program.Main goes on to dispose the menu and
                // start Game1.
                Exit();
            };
            // Credits anzeigen
            creditsbutton.Click += (s, a) =>
           {
               // Hiding both info buttons means Impressum can no longer be chosen, so at most one
               // text block is ever drawn; the start button stays as the way on.
               startbutton.Visible = true;
               creditsbutton.Visible = false;
               impressumbutton.Visible = false;
               credits = true;
           };
            //Impressum anzeigen
            impressumbutton.Click += (s, a) =>
            {
                // Mirrors the Credits handler, so the credits text can no longer be turned on
                // after this.
                startbutton.Visible = true;
                creditsbutton.Visible = false;
                impressumbutton.Visible = false;
                impressum = true;
            };
            // Knöpfe hinzufügen
            buttonGrid.Widgets.Add(startbutton);
            buttonGrid.Widgets.Add(creditsbutton);
            buttonGrid.Widgets.Add(impressumbutton);

            
            
            // Built only after every widget and handler exists; Draw renders it each frame.
            _desktop = new Desktop();
            _desktop.Root = buttonGrid;
        }

        protected override void Update(GameTime gameTime)
        {
            // Escape or the gamepad Back button leave the menu the same way as the start button,
            // so Program still goes on to launch Game1.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Escape))
                Exit();


            base.Update(gameTime);
        }

        protected override void OnExiting(object sender, ExitingEventArgs args)
        {
            // MonoGame deletes a disposed game's GL context only in the next game's loop, after
            // SDL_Quit, and Game1 would crash there. Released here, inside the menu's last turn of
            // its own loop, the context goes while SDL is still up.
            GraphicsDevice.Dispose();
            base.OnExiting(sender, args);
        }

        protected override void Draw(GameTime gameTime)
        {
            // The clear colour only shows where the background texture does not cover the window.
            GraphicsDevice.Clear(Color.CornflowerBlue);
            _spriteBatch.Begin();
            Vector2 Menu = new Vector2(0f, 0f);
            _spriteBatch.Draw(mainmenu, Menu, Color.White);

            // Text lines start at x 200, y 450 and step 50 pixels down, so the five credit lines
            // end at y 650 and the three imprint lines at y 550.
            if (credits)
            {
                Vector2 CreditsZoo = new Vector2(200f, 450f);
                _spriteBatch.DrawString(Menufont, "Programmcode by Alex Beispiel", CreditsZoo, Color.Black);
                Vector2 CreditsIcons = new Vector2(200f, 500f);
                _spriteBatch.DrawString(Menufont, "Icons by Chris Beispiel", CreditsIcons, Color.Black);
                Vector2 CreditsTiles = new Vector2(200f, 550f);
                _spriteBatch.DrawString(Menufont, "Tiere und Ground by Reiners Tilesets", CreditsTiles, Color.Black);
                Vector2 CreditsFont = new Vector2(200f, 600f);
                _spriteBatch.DrawString(Menufont, "Schriftart by AEnigma Fonts", CreditsFont, Color.Black);
                Vector2 CreditsMusic = new Vector2(200f, 650f);
                _spriteBatch.DrawString(Menufont, "Musik by Sam Muster", CreditsMusic, Color.Black);
            };
            if (impressum)
            {
                Vector2 ImpressumRALTAVEX= new Vector2(200f, 450f);
                _spriteBatch.DrawString(Menufont, "Studiengang MultiMediaTechnology der Musterhochschule", ImpressumRALTAVEX, Color.Black);
                Vector2 ImpressumProjekt = new Vector2(200f, 500f);
                _spriteBatch.DrawString(Menufont, "Zweck MultiMediaProjekt 1", ImpressumProjekt, Color.Black);
                Vector2 ImpressumAutor = new Vector2(200f, 550f);
                _spriteBatch.DrawString(Menufont, "Autor Alex Beispiel", ImpressumAutor, Color.Black);
            };
            _spriteBatch.End();
            // Rendered after End so the buttons appear over the background and the text.
            _desktop.Render();

            base.Draw(gameTime);
        }
    }
}
