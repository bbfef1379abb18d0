using UnityEngine;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>sheet: export the cartoon as a sprite sheet or a GIF; each gives a link to its result.</summary>
        static void Export()
        {
            var canvas = Make.Canvas();
            // The result links are made first, so their moregames.Start has run (close 0) before
            // the exporters hide them; the upload then sets close 1 and a tap hides the link.
            var sheetLink = Link("SheetLink", canvas);
            var gifLink = Link("GifLink", canvas);
            var sheet = Make.Obj("SheetExporter").AddComponent<saveSpriteSheet>();
            sheet.saveBtn = sheetLink;
            sheet.textBtn = Make.Translated("SheetLabel", canvas, "Sprite sheet", "Спрайт-лист", "Sprite-Sheet", "Hoja de sprites",
                "Feuille de sprites", "Folha de sprites", "スプライトシート").gameObject;
            sheet.imageBtn = Pressed("SheetButton", canvas, sheet.zhriSuka);
            sheet.waitText = Make.Label("SheetWait", canvas, "Please wait...").gameObject;
            var gif = Make.Obj("GifExporter").AddComponent<saveFrameToStorage>();
            gif.saveBtn = gifLink;
            gif.textBtn = Make.Translated("GifLabel", canvas, "GIF animation", "GIF-анимация", "GIF-Animation", "Animación GIF",
                "Animation GIF", "Animação GIF", "GIFアニメ").gameObject;
            gif.imageBtn = Pressed("GifButton", canvas, gif.zhriSuka);
            gif.waitText = Make.Label("GifWait", canvas, "Please wait...").gameObject;
            Make.Button<toScene>("BackButton", canvas, t => t.go).bu = "SampleScene";
        }

        static GameObject Link(string name, GameObject parent) => Make.Button<moregames>(name, parent, m => m.OnMouseUp).gameObject;

        /// <summary>A button that acts on the press itself (PressHand), not on the click.</summary>
        static GameObject Pressed(string name, GameObject parent, UnityEngine.Events.UnityAction press)
        {
            var go = Make.Button(name, parent, null);
            go.AddComponent<PressHand>().OnPress.AddListener(press);
            return go;
        }
    }
}
