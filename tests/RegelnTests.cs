using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Testgame.Tests
{
    /// <summary>
    /// The rules of Zoo and UpdateCycle.Tick that the game's jobs rest on; no window needed.
    /// </summary>
    public class RegelnTests
    {
        private static Zoo NeuerZoo()
        {
            Zoo zoo = new Zoo();
            zoo.initBau(6);
            zoo.initKiosk(6);
            return zoo;
        }

        [Fact]
        public void BauenIgnoriertIdsAbDerAnzahlDerPlaetze()
        {
            Zoo zoo = NeuerZoo();
            zoo.Gehegebauen(6);
            zoo.Kioskbauen(6);
            Assert.Equal(1000, zoo.Geld);

            // Bau- und Kioskplaetze zaehlen getrennt, in welcher Reihenfolge sie auch angelegt werden
            zoo.initKiosk(3);
            zoo.Gehegebauen(5);
            Assert.Equal(500, zoo.Geld);
            zoo.initBau(6);
            zoo.Kioskbauen(4);
            Assert.Equal(500, zoo.Geld);
        }

        [Fact]
        public void TickVerbrauchtFutterNachArtUndAnzahlUndWasserDoppelt()
        {
            Zoo zoo = NeuerZoo();
            zoo.Tierekaufen(0, 2, 3);
            zoo.Mitarbeiter = 1;
            UpdateCycle update = new UpdateCycle { abstaende = 5, deltaTime = 5 };
            // No message is due, so Tick needs no desktop.
            update.Tick(zoo, null, 0);
            Assert.Equal(50 - 6 + 2, zoo.Bauplaetze[0].Futter);
            Assert.Equal(50 - 12 + 2, zoo.Bauplaetze[0].Wasser);
            Assert.Equal(0, update.deltaTime);
            // Leere Gehege verbrauchen nichts
            Assert.Equal(50, zoo.Bauplaetze[1].Futter);
        }

        [Fact]
        public void TickMeldetMangelNurFuerGehegeOhneHunger()
        {
            Zoo zoo = NeuerZoo();
            zoo.Tierekaufen(4, 4, 4);
            zoo.Bauplaetze[4].Futter = 10;
            UpdateCycle update = new UpdateCycle();
            Assert.Equal(-1, update.Tick(zoo, null, 0));
            Assert.Equal(4, update.EventEnclosure);
            Assert.Equal(0, zoo.Bauplaetze[4].Futter);
            Assert.Equal(50 - 32, zoo.Bauplaetze[4].Wasser);

            // Kein Wasser ueberschreibt kein Futter
            zoo.Bauplaetze[4].Futter = 10;
            Assert.Equal(0, update.Tick(zoo, null, 0));
            Assert.Equal(0, zoo.Bauplaetze[4].Wasser);

            // Ein hungerndes Gehege wird geleert, meldet aber nichts mehr
            zoo.Bauplaetze[4].hungert = true;
            zoo.Tierekaufen(1, 1, 1);
            zoo.Bauplaetze[1].hungert = true;
            zoo.Bauplaetze[1].Futter = 0;
            update.EventEnclosure = 0;
            Assert.NotEqual(-1, update.Tick(zoo, null, 0));
            Assert.Equal(0, update.EventEnclosure);

            // Ohne neuen Mangel ist das Ereignis ein Zufallswert ab 1, nie ein Mangelcode
            for (int i = 0; i < 200; i++)
            {
                Assert.InRange(update.Tick(zoo, null, 0), 1, 24);
            }
        }

        [Fact]
        public void TickBringtBesucherUndEinnahmen()
        {
            Zoo zoo = NeuerZoo();
            zoo.Attraktivitaet = 100;
            zoo.Mitarbeiter = 3;
            UpdateCycle update = new UpdateCycle();
            update.Tick(zoo, null, 2);
            // Visitors grow by Next(100, 110) - Next(90, 100).
            Assert.InRange(zoo.Besucher, 1, 19);
            Assert.Equal(1000 + zoo.Besucher * 2 - 18, zoo.Geld);

            // Ab der Attraktivitaet kommen keine Besucher dazu
            zoo.Besucher = 100;
            zoo.Geld = 0;
            update.Tick(zoo, null, 2);
            Assert.Equal(100, zoo.Besucher);
            Assert.Equal(182, zoo.Geld);
        }
    }
}
