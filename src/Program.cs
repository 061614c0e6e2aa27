namespace SelnoVia {
    static class Program {

        /// <summary>
        /// The main entry point for the game.
        /// </summary>
        static void Main(string[] args) {
            // Disposing the game releases graphics and content when Run returns.
            using (Engine engine = new Engine()) {
                engine.Run();
            }
        }
    }
}
