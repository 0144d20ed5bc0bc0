/*
 * Holds one enclosure plot's state: screen position set by the constructor, occupancy, animal kind
 * and count, water and food levels, and a hungert flag.
 */
using System;

namespace Testgame
{
    class Bauplatz
    {
        public Boolean gehegeBelegt = false;
        public int posX = 0;
        public int posY = 0;
        public int Tierart = 0;
        public int Wasser = 0;
        public int Futter = 0;
        public int Anzahltiere = 0;
        public Boolean hungert = false;
        public Bauplatz(Boolean bel, int x, int y)
        {
            this.gehegeBelegt = bel;
            this.posX = x;
            this.posY = y;
        }
    }
}
