/*
 * Holds one randomly drawn solution for the Carnundrum puzzle in static fields that the rest of
 * the mini-game reads through read-only properties. Generate sets every value in one pass from the
 * Random it is given. Until it runs, each property reads 0, and any later call replaces the whole
 * set.
 */
using System;
using System.Collections.Generic;

namespace SelnoVia.MiniGames.Carnundrum
{
    /// Used to generate all of the answers for the puzzle. This way all of the 
    /// answers are stored in one static place.

    public static class Answers
    {
        public const string PLATE_PRE_FIX = "TIPPER";
        public const int MAX_PARTS_PER_AREA = 5;
        public const int MAX_BUILDINGS = 5;
        public const int MAX_LITTER_PER_TYPE = 3;
        public const int MAX_PLATES = 7;

        private static int wheels, decal, back, front, building, glass,
            paper, plastic, metal, numberPlateDigits;

        #region Properties

        public static int Wheels
        {
            get { return wheels; }
        }

        public static int Decal
        {
            get { return decal; }
        }

        public static int Back
        {
            get { return back; }
        }

        public static int Front
        {
            get { return front; }
        }

        public static int Building
        {
            get { return building; }
        }

        public static int Glass
        {
            get { return glass; }
        }

        public static int Paper
        {
            get { return paper; }
        }

        public static int Plastic
        {
            get { return plastic; }
        }

        public static int Metal
        {
            get { return metal; }
        }

        public static int NumberPlateDigits{
            get { return numberPlateDigits; }
        }

        #endregion

        // Generate the answers
        public static void Generate(Random rand)
        {
            // Random.Next excludes its upper bound, so each car part answer falls in 0 to 4, the
            // building in 0 to 4, and each litter answer below in 0 to 2.
            wheels = rand.Next(0, Answers.MAX_PARTS_PER_AREA);
            decal = rand.Next(0, Answers.MAX_PARTS_PER_AREA);
            back = rand.Next(0, Answers.MAX_PARTS_PER_AREA);
            front = rand.Next(0, Answers.MAX_PARTS_PER_AREA);
            building = rand.Next(0, Answers.MAX_BUILDINGS);
            // Two separate draws of 4 to 9 are multiplied, giving a product from 16 to 81, for
            // example 7 * 6 = 42. Values are not spread evenly over that range.
            numberPlateDigits = rand.Next(4, 10) * rand.Next(4, 10);
            glass = rand.Next(0, Answers.MAX_LITTER_PER_TYPE);
            metal = rand.Next(0, Answers.MAX_LITTER_PER_TYPE);
            paper = rand.Next(0, Answers.MAX_LITTER_PER_TYPE);
            plastic = rand.Next(0, Answers.MAX_LITTER_PER_TYPE);
        }
        /// Simple get for temp use.
        public static List<int> GetCarPartList()
        {
            // A new list is built on each call in the order wheels, decal, back, front, so a
            // caller can change it without affecting the stored answers.
            List<int> partList = new List<int>();
            partList.Add(wheels);
            partList.Add(decal);
            partList.Add(back);
            partList.Add(front);
            return partList;
        }
    }
}
