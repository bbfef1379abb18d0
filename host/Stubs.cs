namespace Host
{
    static partial class Scenes
    {
        static void Gallery() { Make.Canvas(); }
        static void Editor() { Make.Canvas(); }
        static void Publish() { Make.Canvas(); }
        static void Export() { Make.Canvas(); }
    }
}
