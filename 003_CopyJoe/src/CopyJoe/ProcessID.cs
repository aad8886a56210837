namespace CopyJoe
{
    //клас для генерации уникального ID процесса.
    public static class ProcessID
    {
        /// <summary>
        /// Starts at 1, so the first ID handed out is 1.
        /// </summary>
        private static int _ID = 1; //текущий ID

        //геттер получит текущий ID, увеличит его на 1 при следующем вызове 
        //и вернет это значение
        //сеттер сбрасывает стартовое значение ID

        public static int ID
        {
            // Post-increment read: returns the current value and advances it, so each read
            // consumes one ID; the read and increment are not atomic across threads.
            get { int id = _ID; _ID++; return id; }
            set { _ID = value; }
        }
    }
}
