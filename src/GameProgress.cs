using UnityEngine;

public static class GameProgress
{

    /// <summary>
    /// The saved value is the progress index times this number, so changing it makes existing save
    /// files fail the CanContinue check.
    /// </summary>
    public const int Version = 17;

    public const string fileNme = "//status.dat";
    // Check if can continue
    // if status.dat EXISTS
    public static bool CanContinue()
    {
        if (System.IO.File.Exists(Application.persistentDataPath + fileNme))
        {
            string[] t = System.IO.File.ReadAllLines(Application.persistentDataPath + fileNme);
            // A file that is empty, or whose first line is not a number or not a multiple of
            // Version, is rejected.
            int saved;
            if (t.Length > 0 && int.TryParse(t[0], out saved) && saved % Version == 0)
            {
                return true;
            }
        }
        return false;
    }

    //Load Status.
    public static int Load()
    {
        string[] t = System.IO.File.ReadAllLines(Application.persistentDataPath + fileNme);
        // Does not check existence or divisibility, so call only after CanContinue returned true.
        return int.Parse(t[0]) / Version;
    }
    //Save Status
    public static void Save(int index)
    {
        // Example: index 3 is written as 51.
        System.IO.File.WriteAllText(Application.persistentDataPath + fileNme, string.Format("{0}", index * Version));
    }

}
