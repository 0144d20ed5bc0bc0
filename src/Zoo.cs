/*
 * Holds the zoo's state, enclosure and kiosk slots, money, staff and visitors, and the purchases
 * that change it. initBau and initKiosk must run first, since the other methods index into their
 * arrays. Purchases deduct a fixed cost without checking the balance, so Geld can go negative.
 */
namespace Testgame
{
    class Zoo
    {
        public Bauplatz[] Bauplaetze;
        public Kioskplatz[] Kioskplaetze;
        public int AnzahlBauplaetze;
        public int AnzahlKioskplaetze;
        public int Attraktivitaet;
        public int Geld = 1000;
        public int Mitarbeiter;
        public int Besucher = 0;
        public string Name = "NoName";
        public int Tag = 0;
        public void initBau(int anzahl)
        {
            AnzahlBauplaetze = anzahl;
            int tmpX = 300;
            int tmpY = 100;
            Bauplaetze = new Bauplatz[anzahl];
            for (int i = 0; i < anzahl; i++)
            {
                Bauplaetze[i] = new Bauplatz(false, tmpX, tmpY);
                Bauplaetze[i].Wasser = 50;
                Bauplaetze[i].Futter = 50;
                Bauplaetze[i].Anzahltiere = 0;
                Bauplaetze[i].Tierart = 0;
                Bauplaetze[i].hungert = false;
                tmpX = tmpX + 340;
                // Three slots per row, 340 px apart: six slots take x 300, 640, 980 at y 100, then
                // at y 350.
                if ((i + 1) % 3 == 0)
                {
                    tmpX = 300;
                    tmpY = tmpY + 250;
                }
            }

        }
        public void initKiosk(int anzahl)
        {
            AnzahlKioskplaetze = anzahl;
            // One row at y 620, 200 px apart, so three kiosks sit at x 100, 300 and 500.
            int tmpX = 100;
            int tmpY = 620;
            Kioskplaetze = new Kioskplatz[anzahl];
            for (int i = 0; i < anzahl; i++)
            {
                Kioskplaetze[i] = new Kioskplatz(false, tmpX, tmpY);
                tmpX = tmpX + 200;
            }

        }
        public void Gehegebauen(int id)
        {
            // Ids at or above the slot count are ignored with no charge.
            if (id < AnzahlBauplaetze)
            {
                Bauplaetze[id].gehegeBelegt = true;
                Geld -= 500;
            }
        }


        public void Tierekaufen(int id, int tierart, int anzahltiere)
        {
            Bauplaetze[id].Tierart = tierart;
            Bauplaetze[id].Anzahltiere = anzahltiere;
            // Costs 20 per animal times Tierart, so 5 animals of kind 2 cost 200; earlier animals
            // in the slot are replaced.
            Geld -= (tierart * anzahltiere * 20);

        }
        public void Wasserfuellen(int id)
        {
            Bauplaetze[id].Wasser = Bauplaetze[id].Wasser + 10;
            Geld -= 30;
            // Clearing the mark lets Tick report a new shortage for this slot later.
            if (Bauplaetze[id].hungert)
            {
                Bauplaetze[id].hungert = false;
            }
        }
        public void Futterfuellen(int id)
        {

            Bauplaetze[id].Futter = Bauplaetze[id].Futter + 10;
            Geld -= 30;
            if (Bauplaetze[id].hungert)
            {
                Bauplaetze[id].hungert = false;
            }
        }
        public void Kioskbauen(int id)
        {
            if (id < AnzahlKioskplaetze)
            {
                Kioskplaetze[id].kioskBelegt = true;
                Geld -= 200;
            }
        }
        public void Mitarbeiterkaufen()
        {
            Geld -= 100;
            Mitarbeiter++;
        }
        public void Mitarbeiterverkaufen()
        {
            // Selling gives no money back; at zero staff it does nothing.
            if (Mitarbeiter > 0)
            {
                Mitarbeiter--;
            }
        }
    }
}
