/*
 * Advances the zoo by one step. Tick checks the money and dead-animal limits and opens Myra
 * message boxes, uses up food and water in every stocked enclosure, grows visitors toward the
 * zoo's attractiveness and books income minus staff wages. It returns an event code where a
 * shortage, with its enclosure kept in EventEnclosure, overrides the random roll. Public fields
 * carry state between calls, such as the exit and konkurs flags and ToteTiere, which Tick reads
 * but never changes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Myra;
using Myra.Graphics2D;
using Myra.Graphics2D.UI;

namespace Testgame
{
    class UpdateCycle
    {
        /// <summary>
        /// A single generator serves the event roll and both visitor draws.
        /// </summary>
        private Random Zufall = new Random();
        
        // Int für Zufallswert
        public int ZufallsEvent;
        // Bool checker vor exit oder konkurs
        public bool exit = false;
        public int ToteTiere = 0;
        /// <summary>
        /// Stays true after the first warning, so that box opens only once; it is never reset here,
        /// even if money recovers.
        /// </summary>
        public bool konkurs = false;
        /// <summary>
        /// Set on a shortage so the random roll is not returned this tick; cleared again at the end
        /// of Tick.
        /// </summary>
        public bool skipEvent = false;
        public bool currentEvent = false;
        public int Besuchertage = 0;
        /// <summary>
        /// With several short enclosures the highest index wins, because the loop overwrites this
        /// value.
        /// </summary>
        public int EventEnclosure = 0;
        //Updatetime
        public float abstaende;
        /// <summary>
        /// Tick subtracts abstaende from it once per call, carrying any remainder.
        /// </summary>
        public float deltaTime;

        /// <summary>
        /// Returns the event code for this tick: -1 means an enclosure has no food, 0 means no
        /// water, and otherwise it is a random value from 1 to 24. The kiosk value multiplies
        /// visitors into income.
        /// </summary>
        public int Tick(Zoo Zoo, Desktop _desktop, int kiosk)
        {
            // Besucher- Zufallstaktor
            int minBesucher = 0;
            int maxBesucher = 0;
            int deltaBesucher = 0;
            // Effekte fuer Eventhandling
            int minEvent;
            int maxEvent;
            bool besuchtEvent = false;
            int ereignis = 0;


            // Überprüfe Win+Lose Szenarien
            if (Zoo.Geld >= 20000)
            {
                Dialog sieg = Dialog.CreateMessageBox("Sieg", "Du hast 20.000 Gold erworben und kaufst dir nun eine Insel in der Karibik. Gratulation.");
                sieg.ShowModal(_desktop);
                // exit turns true only when the player closes the box, not when it opens.
                sieg.Closed += (s, a) =>
                {
                    exit = true;
                };
            }
            // On the first tick at -2500, for example, both this warning and the game-over box
            // open.
            if (Zoo.Geld < -1000 && !konkurs)
            {
                Dialog warnung = Dialog.CreateMessageBox("Konkurs", "Vorsicht: Du stehst kurz davor, Konkurs anmelden zu müssen. Versuche deine Finanzen aufzubessern.");
                warnung.ShowModal(_desktop);
                konkurs = true;
            }
            if (Zoo.Geld <= -2000)
            {
                Dialog pleite = Dialog.CreateMessageBox("Niederlage", "Dein Zoo ist pleite gegangen. Alle Tiere wurden verkauft. Game Over.");
                pleite.ShowModal(_desktop);
                pleite.Closed += (s, a) =>
                {
                    exit = true;
                };
            }
            // Four or more dead animals end the game; with no flag, the box opens again on every
            // tick while this holds.
            if (ToteTiere > 3)
            {
                Dialog enteignet = Dialog.CreateMessageBox("Niederlage", "Gerichte haben dich enteignet, nachdem einige deiner Tiere verhungert sind. Du wirst der Tierquälerei angeklagt und musst lange Zeit ins Gefängnis.");
                enteignet.ShowModal(_desktop);
                enteignet.Closed += (s, a) =>
                {
                    exit = true;
                };
            }

            // Event Zufallsgenerator
            ZufallsEvent = Zufall.Next(1, 25);

            deltaTime = deltaTime - abstaende;
            // ---------Spiellogik-------------------
            // Anpassung Futter & Wasser
            for (int i = 0; i < Zoo.Bauplaetze.Length; i++)
            {
                // Empty slots (Tierart 0) are skipped; otherwise the kind number is the per-animal
                // need.
                if (Zoo.Bauplaetze[i].Tierart != 0)
                {
                    // With 50 food, Tierart 2, 5 animals and 1 staff member, the stock becomes 50
                    // - 10 + 2 = 42; a stock below the need drops to 0 with no staff refill.
                    if (Zoo.Bauplaetze[i].Futter - (Zoo.Bauplaetze[i].Tierart * Zoo.Bauplaetze[i].Anzahltiere) < 0)
                    {
                        // Only a slot not marked hungert raises an event; Zoo's refill methods
                        // clear that mark.
                        if (!Zoo.Bauplaetze[i].hungert)
                        {
                            EventEnclosure = i;
                            ereignis = -1;
                            skipEvent = true;
                        }
                        Zoo.Bauplaetze[i].Futter = 0;
                    }
                    else
                    {

                        Zoo.Bauplaetze[i].Futter = Zoo.Bauplaetze[i].Futter - (Zoo.Bauplaetze[i].Tierart
                        * Zoo.Bauplaetze[i].Anzahltiere)
                        + Zoo.Mitarbeiter * 2;

                    }
                    // Water use is double, so the same example leaves 50 - 20 + 2 = 32; since this
                    // runs after the food check, a slot short of both reports 0.
                    if (Zoo.Bauplaetze[i].Wasser - (Zoo.Bauplaetze[i].Tierart * Zoo.Bauplaetze[i].Anzahltiere) * 2 < 0)
                    {
                        if (!Zoo.Bauplaetze[i].hungert)
                        {
                            EventEnclosure = i;
                            ereignis = 0;
                            skipEvent = true;
                        }
                        Zoo.Bauplaetze[i].Wasser = 0;
                    }
                    else
                    {
                        Zoo.Bauplaetze[i].Wasser = Zoo.Bauplaetze[i].Wasser - (Zoo.Bauplaetze[i].Tierart
                        * Zoo.Bauplaetze[i].Anzahltiere * 2)
                        + Zoo.Mitarbeiter * 2;
                    }

                }
            }

            // Besucheranzahl Festlegen
            minEvent = Convert.ToInt32(Zoo.Attraktivitaet * 0.9);
            maxEvent = Convert.ToInt32(Zoo.Attraktivitaet * 1.1);

            // With Attraktivitaet 100 the bounds are 90 and 110, so the increase deltaBesucher is
            // 1 to 19; at 0 every value is 0.
            minBesucher = (Zufall.Next(minEvent, Zoo.Attraktivitaet));
            maxBesucher = (Zufall.Next(Zoo.Attraktivitaet, maxEvent));
            deltaBesucher = maxBesucher - minBesucher;
            // falls ein Event wie kein Futter oder kein Wasser ansteht, wird ZufallsEvent nicht verwendet
            if (!skipEvent)
            {
                // Zufallsevent wenn kein bestimmter Event ueberfordert wird
                ereignis = ZufallsEvent;
            }

            // Visitors only grow while below Attraktivitaet and can overshoot it by up to
            // deltaBesucher.
            if (Zoo.Besucher < Zoo.Attraktivitaet)
            {
                Zoo.Besucher = Zoo.Besucher + (deltaBesucher);
                // besuchtEvent is a local left false, so the else branch runs and resets
                // Besuchertage.
                if (besuchtEvent && Besuchertage < 3)
                {
                    Zoo.Besucher += (deltaBesucher * 2);
                    Besuchertage++;
                }
                else
                {
                    besuchtEvent = false;
                    Besuchertage = 0;
                }
            }
            // For example 150 visitors, kiosk 2 and 3 staff add 300 - 18 = 282.
            Zoo.Geld = Zoo.Geld + (Zoo.Besucher * kiosk) - (Zoo.Mitarbeiter * 6);
            skipEvent = false;
            currentEvent = false;

            return ereignis;
        }
    }
}
