using UnityEngine;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>load: my cartoons (a row per cartoon to open or delete), the create dialog, the links.</summary>
        static void Gallery()
        {
            var canvas = Make.Canvas();
            Make.Translated("Title", canvas, "My cartoons", "Мои мультфильмы", "Meine Cartoons", "Mis dibujos animados",
                "Mes dessins animés", "Meus desenhos", "マイアニメ");
            var loading = Make.Ui("LoadingSplash", canvas, active: false);
            var dialog = Make.Ui("DeleteDialog", canvas, active: false);
            var yes = Make.Button<delsegm>("DeleteYes", dialog, d => d.OnMouseUp);
            Make.Button<zakmob>("DeleteNo", dialog, z => z.vkl).mypdl = dialog;

            // The row template waits under an inactive holder: it runs nothing itself, its copies do.
            var row = Make.Ui("RowTemplate", Make.Ui("Templates", canvas, active: false));
            var label = Make.Label("RowName", row);
            Make.Raw("RowImage", row);
            var open = Make.Button<kall>("OpenButton", row, k => k.OnMouseUp);
            open.loadd = loading;
            var delete = Make.Button<activateDelDialog>("DeleteButton", row, a => a.vkl);
            delete.mypdl = dialog;
            delete.globalDel = yes.gameObject;
            row.With<ret>(r => { r.solo = label; r.klitor = open.gameObject; r.dell = delete.gameObject; });
            Make.Ui("ListContent", canvas).With<levellist>(l => l.lvl = row);

            // The create dialog is open while the scene builds; its close button's Start hides it.
            var create = Make.Ui("CreateDialog", canvas);
            Make.Button<closethis>("CloseCreateButton", create, c => c.bee).pnl = create;
            Make.Button<openthis>("NewButton", canvas, o => o.bee).pnl = create;
            var name = Make.Field("NameInput", create);
            var tooShort = Make.Translated("NameShortLabel", create, "The name is too short", "Слишком короткое название", "Der Name ist zu kurz",
                "El nombre es demasiado corto", "Le nom est trop court", "O nome é muito curto", "名前が短すぎます");
            var taken = Make.Translated("NameTakenLabel", create, "This name is already taken", "Это название уже занято", "Dieser Name ist bereits vergeben",
                "Este nombre ya existe", "Ce nom existe déjà", "Este nome já existe", "この名前はすでに使われています");
            var press = Make.Button<createCartoon>("CreateButton", create, c => c.press);
            press.namo = name;
            press.err = tooShort.gameObject;
            press.err1 = taken.gameObject;
            press.loadd = loading;
            Make.Button<generateRandomName>("DiceButton", create, g => g.randomTitle).targetText = name;

            var gallery = Make.Button<moregames>("GalleryLink", canvas, m => m.OnMouseUp);
            gallery.adress = "https://cartoon-gallery.example/gallery/";
            gallery.gameObject.AddComponent<podmena>();
            var promo = Make.Button<moregames>("PromoButton", canvas, m => m.OnMouseUp);
            var picture = promo.gameObject.AddComponent<UnityEngine.UI.RawImage>();
            var frame = Make.Ui("PromoFrame", canvas);
            Make.Obj("Promo").With<banan>(b => { b.knopa = promo.gameObject; b.zhopa = frame; b.imageToDisplay = picture; });
            Make.Button<toScene>("BackButton", canvas, t => t.go).bu = "SampleScene";
        }
    }
}
