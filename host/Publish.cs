namespace Host
{
    static partial class Scenes
    {
        /// <summary>senda: publish the cartoon to the online gallery, with a preview of its frames.</summary>
        static void Publish()
        {
            var canvas = Make.Canvas();
            Make.Translated("Title", canvas, "Publish your cartoon", "Опубликовать мультфильм", "Cartoon veröffentlichen", "Publicar el dibujo",
                "Publier le dessin animé", "Publicar o desenho", "アニメを公開");
            var preview = Make.Raw("Preview", canvas);
            preview.gameObject.AddComponent<numka>();
            var status = Make.Ui("StatusPanel", canvas);
            var page = Make.Button<moregames>("OpenPageButton", canvas, m => m.OnMouseUp, active: false);
            var uploader = Make.Obj("Uploader").With<post>(p =>
            {
                p.namo = Make.Field("AuthorInput", canvas);
                p.multname = Make.Field("TitleInput", canvas);
                p.description = Make.Field("DescriptionInput", canvas);
                p.solo = Make.Label("StatusText", status);
                p.splash = status;
                p.goButt = page.gameObject;
                p.Test = preview;
            });
            for (int step = 1; step <= 2; step++)
            {
                var turn = Make.Button<PrewSenda>(step == 1 ? "NextButton" : "PrevButton", canvas, p => p.sterva);
                turn.minplus = step;
                turn.posti = uploader.gameObject;
                turn.Test = preview;
            }
            Make.Button("UploadButton", canvas, uploader.zhriSuka);
            Make.Button<toScene>("BackButton", canvas, t => t.go).bu = "SampleScene";
        }
    }
}
