/*
 * Stores one kiosk slot: whether it is built and its x and y position.
 */
namespace Testgame
{
    class Kioskplatz
    {
        public bool kioskBelegt = false;
        public int posX = 0;
        public int posY = 0;
        public Kioskplatz(bool bel, int x, int y)
        {
            kioskBelegt = bel;
            posX = x;
            posY = y;
        }
    }
}
