/*
 * Builds a sprite sheet from a world's saved frame captures and uploads it, with a preview image
 * and form details, to a server. Start picks the interface language, counts frames and camera
 * shots, and tiles each capture into screenShot, eight to a row. zhriSuka starts a chain:
 * PostRequest sends the sheet, PostRequesttwo sends the preview, and PostInf sends the details and
 * reads the page id. UploadAFile and UploadAFileA form a second chain that takes server-given
 * names before PostInf.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.IO;

public class post : MonoBehaviour
{

    /// <summary>
    /// Random name for the preview upload, replaced by the reply text when UploadAFile runs.
    /// PostInf sends it as tmber.
    /// </summary>
    public string ThumbName;
    /// <summary>
    /// Random name for the sheet upload, replaced by UploadAFileA's reply. PostInf sends it as
    /// imagy.
    /// </summary>
    public string SheetName;
    public InputField namo;
    public InputField multname;
    public InputField description;
    /// <summary>
    /// Preview texture, set by PrewSenda.ShowCapture. PostRequesttwo and UploadAFile need it set
    /// before they run.
    /// </summary>
    public Texture2D Pbyter;
    /// <summary>
    /// Number of frames that also have a matching screen file, sent as cameraShotEst.
    /// </summary>
    public int camshots;
    public Text solo;
    public GameObject splash;
    public GameObject goButt;
    public int num;
    public int nfr;
    public string wn;
    public Texture2D screenShot;
    string capar;
    byte[] byter;
    public RawImage Test;
    public GameObject mySplash;
    /// <summary>
    /// Pixels of the capture being copied, reused for each frame.
    /// </summary>
    public Color[] aBaseTexturePixels;
    public int luanga;
    /// <summary>
    /// Language label. It selects every status message and the server path, and only "Русский"
    /// selects the alternate path.
    /// </summary>
    public string pelle;
    void Start()
    {
        luanga = 0;
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            luanga = 1;
        }

        // For any other system language pelle stays null unless a language is saved. With null,
        // every comparison fails and the English text is shown.
        if (Application.systemLanguage == SystemLanguage.English)
        {
            pelle = "English";
        }

        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            pelle = "Русский";
        }

        if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            pelle = "Português";
        }

        if (Application.systemLanguage == SystemLanguage.German)
        {
            pelle = "Deutsche";
        }

        if (Application.systemLanguage == SystemLanguage.French)
        {
            pelle = "Français";
        }

        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            pelle = "日本";
        }
        if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            pelle = "Español";
        }
        // A saved language longer than one character replaces pelle. It can raise luanga to 1 but
        // never lowers it.
        if (PlayerPrefs.GetString("language").Length > 1)
        {
            pelle = PlayerPrefs.GetString("language");
            if (PlayerPrefs.GetString("language") == "Русский")
            {
                luanga = 1;
            }


        }



        // Hidden until zhriSuka starts an upload.
        splash.SetActive(false);
        wn = PlayerPrefs.GetString("WorldName", "");
        multname.text = wn;
        num = 1;
        nfr = 0;
        camshots = 0;
        // nfr becomes the last number in an unbroken run of frame files starting at 1. Without
        // file 1 it stays 0 and no captures are read.
        if (System.IO.File.Exists(Application.persistentDataPath + "/" + wn + "-gad-" + 1.ToString()))
        {

            int loop = 1;
            while (loop == 1)
            {
                nfr++;

                if (!System.IO.File.Exists(Application.persistentDataPath + "/" + wn + "-gad-" + nfr.ToString()))
                {
                    loop = 0;
                    nfr--;

                }

                // Skipped on the probe that ends the loop, whose nfr was stepped back to a frame
                // already counted.
                if (loop == 1 && System.IO.File.Exists(Application.persistentDataPath + "/" + wn + "--screen-" + nfr.ToString()))
                {
                    camshots++;
                }



            }


        }

        int rows, fullRowFrames, framesInRow, row;

        // Gives the row count, rounded up. For example, 17 frames give 3 rows, and the sheet
        // is 5456x1074. No frames still give one row, as a texture needs a height.
        rows = nfr / 8;

        fullRowFrames = 8 * rows;

        if (nfr > fullRowFrames || nfr == 0)
        {
            rows++;
        }

        // Each cell is 682 by 358 pixels, and the sheet is always eight cells wide, even with
        // fewer frames.
        screenShot = new Texture2D(682 * 8, 358 * rows, TextureFormat.RGBA32, false);
        framesInRow = 0;
        // Texture rows start at the bottom, so filling begins at the top row, row = rows - 1, and
        // moves downward.
        row = rows - 1;
        // The count comes from the -gad- files, but the images read are the --capt- files with the
        // same numbers.
        for (int i = 1; i <= nfr; i++)
        {

            framesInRow++;

            capar = wn + "--capt-" + i.ToString();
            // Each capture has to decode to 682 by 358, because SetPixels below takes exactly that
            // block of pixels.
            Texture2D capture = new Texture2D(682, 358);

            byter = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + capar);
            capture.LoadImage(byter);
            byter = null;
            capture.Apply();
            // Test shows each capture as it is copied; after the loop it holds the last one.
            Test.texture = capture;
            aBaseTexturePixels = capture.GetPixels();
            // x is 682 times the slot before this one in the row, so the third frame starts at
            // 1364. y is the row index times 358.
            screenShot.SetPixels((682 * (framesInRow - 1)), (row * 358), 682, 358, aBaseTexturePixels);
            screenShot.Apply();

            // After the eighth frame in a row, the count restarts and filling moves down a row.
            // Frame 9 lands at x 0 on row rows - 2.
            if (framesInRow == 8)
            {

                framesInRow = 0;
                row--;

            }
        }
    }

    /// <summary>
    /// Starts the upload with two random names. It shows the splash, hides the go button and shows
    /// the start message in pelle's language. It then starts PostRequest on the Russian or default
    /// path.
    /// </summary>
    public void zhriSuka()
    {

        int randomNumber;
        // Each draw is 0 to 9899999, so the sum lies between 0 and 19799998.
        randomNumber = Random.Range(0, 9900000) + Random.Range(0, 9900000);


        SheetName = "kisa-" + randomNumber.ToString();
        randomNumber = Random.Range(0, 9900000) + Random.Range(0, 9900000);


        ThumbName = "kisa-dubisa-" + randomNumber.ToString();
        splash.SetActive(true);


        // Hidden until PostInf succeeds and gives it an address.
        goButt.SetActive(false);

        solo.text = "Start to uploading cartoon to the server...";

        if (pelle == "Русский")
        {
            solo.text = "Начинаем загрузку мультика на сервер...";
            StartCoroutine(PostRequest("https://cartoon-gallery.example/ru/animation/sabaka.php"));
        }
        else
        {
            solo.text = "Start to uploading cartoon to the server...";
            if (pelle == "Português")
            {
                solo.text = "Comece a fazer upload de desenhos animados para o servidor...";
            }

            if (pelle == "Deutsche")
            {
                solo.text = "Beginnen Sie mit dem Hochladen von Cartoons auf den Server ...";
            }

            if (pelle == "Français")
            {
                solo.text = "Commencer à télécharger le dessin animé sur le serveur...";
            }

            if (pelle == "日本")
            {
                solo.text = "サーバーへの漫画のアップロードを開始します...";
            }

            if (pelle == "Español")
            {
                solo.text = "Empezar a subir caricaturas al servidor...";
            }


            StartCoroutine(PostRequest("https://cartoon-gallery.example/animation/sabaka.php"));
        }
    }
    /// <summary>
    /// Sends screenShot as a quality-100 JPEG named SheetName.jpg under fileUpload. On success it
    /// starts PostRequesttwo. On error it shows a message and the chain stops.
    /// </summary>
    IEnumerator PostRequest(string url)
    {



        string wn = PlayerPrefs.GetString("WorldName");
        WWWForm form = new WWWForm();
        form.AddField("action", "Upload Image");
        form.AddBinaryData("fileUpload", screenShot.EncodeToJPG(100), SheetName + ".jpg", "image/jpg");

        WWW www = new WWW(url, form);
        // WaitForRequest only waits on the same request. The result is read after this coroutine's
        // own yield.
        StartCoroutine(WaitForRequest(www));
        yield return www;

        // error is null when the request succeeded.
        if (www.error != null)
        {
            if (pelle == "Русский")
            {
                solo.text = "При загрузке мультфильма произошла ошибка. Пожалуйста, проверьте подключение к Интернету.";
            }
            else
            {
                solo.text = "An error occurred while uploading cartoon. Please check your Internet connection. ";

                if (pelle == "Português")
                {
                    solo.text = "Ocorreu um erro ao carregar o desenho animado. Por favor, verifique sua conexão à internet.";
                }

                if (pelle == "Deutsche")
                {
                    solo.text = "Beim Hochladen des Cartoons ist ein Fehler aufgetreten. Bitte überprüfe deine Internetverbindung.";
                }

                if (pelle == "Français")
                {
                    solo.text = "Une erreur s'est produite lors du téléchargement du dessin animé. S'il vous plait, vérifiez votre connexion internet.";
                }

                if (pelle == "日本")
                {
                    solo.text = "漫画のアップロード中にエラーが発生しました。 インターネット接続を確認してください。";
                }

                if (pelle == "Español")
                {
                    solo.text = "Ocurrió un error al cargar la caricatura. Por favor revise su conexion a internet.";
                }
            }

        }
        else
        {
            if (pelle == "Русский")
            {
                solo.text = "Мультфильм загружен.";
                StartCoroutine(PostRequesttwo("https://cartoon-gallery.example/ru/animation/sabaka.php"));
            }
            else
            {
                solo.text = "Cartoon was successfully uploaded.";
                if (pelle == "Português")
                {
                    solo.text = "O desenho animado foi carregado com sucesso.";
                }

                if (pelle == "Deutsche")
                {
                    solo.text = "Cartoon wurde erfolgreich hochgeladen.";
                }

                if (pelle == "Français")
                {
                    solo.text = "Le dessin animé a été téléchargé avec succès.";
                }

                if (pelle == "日本")
                {
                    solo.text = "漫画が正常にアップロードされました。";
                }

                if (pelle == "Español")
                {
                    solo.text = "La caricatura se cargó correctamente.";
                }
                StartCoroutine(PostRequesttwo("https://cartoon-gallery.example/animation/sabaka.php"));
            }
        }
    }
    /// <summary>
    /// Same steps as PostRequest, for Pbyter named ThumbName.jpg. Success starts PostInf; an error
    /// ends the chain with a message.
    /// </summary>
    IEnumerator PostRequesttwo(string url)
    {
        Pbyter.Apply();


        string wn = PlayerPrefs.GetString("WorldName");
        WWWForm form = new WWWForm();
        form.AddField("action", "Upload Image");
        form.AddBinaryData("fileUpload", Pbyter.EncodeToJPG(100), ThumbName + ".jpg", "image/jpg");


        WWW www = new WWW(url, form);
        StartCoroutine(WaitForRequest(www));
        yield return www;

        if (www.error != null)
        {
            if (pelle == "Русский")
            {
                solo.text = "При загрузке кадра-превью мультфильма произошла ошибка. Пожалуйста, проверьте подключение к Интернету.";
            }
            else
            {

                solo.text = "An error occurred while uploading preview image of the cartoon. Please check your Internet connection. ";

                if (pelle == "Português")
                {
                    solo.text = "Ocorreu um erro ao carregar a imagem de visualização do desenho animado. Por favor, verifique sua conexão à internet.";
                }

                if (pelle == "Deutsche")
                {
                    solo.text = "Beim Hochladen des Vorschaubildes des Cartoons ist ein Fehler aufgetreten. Bitte überprüfe deine Internetverbindung.";
                }

                if (pelle == "Français")
                {
                    solo.text = "Une erreur s'est produite lors du téléchargement de l'image d'aperçu du dessin animé. S'il vous plait, vérifiez votre connexion internet.";
                }

                if (pelle == "日本")
                {
                    solo.text = "漫画のプレビュー画像のアップロード中にエラーが発生しました。 インターネット接続を確認してください。";
                }

                if (pelle == "Español")
                {
                    solo.text = "Se produjo un error al cargar la imagen de vista previa de la caricatura. Por favor revise su conexion a internet.";
                }
            }
        }
        else
        {
            if (pelle == "Русский")

            {
                solo.text = "Кадр-превью успешно загружен.";
                StartCoroutine(PostInf("https://cartoon-gallery.example/ru/animation/script/utf/g.pl"));

            }
            else
            {

                solo.text = "Preview image has been uploaded successfully. ";

                if (pelle == "Português")
                {
                    solo.text = "A imagem de visualização foi carregada com sucesso.";
                }

                if (pelle == "Deutsche")
                {
                    solo.text = "Vorschaubild wurde erfolgreich hochgeladen.";
                }

                if (pelle == "Français")
                {
                    solo.text = "L'image d'aperçu a été téléchargée avec succès.";
                }

                if (pelle == "日本")
                {
                    solo.text = "プレビュー画像が正常にアップロードされました。";
                }

                if (pelle == "Español")
                {
                    solo.text = "La imagen de vista previa se ha subido correctamente.";
                }
                StartCoroutine(PostInf("https://cartoon-gallery.example/animation/script/utf/g.pl"));
            }



        }
    }
    /// <summary>
    /// Finishes once the request completes; nothing here reads the result.
    /// </summary>
    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;


    }




    /// <summary>
    /// Same as WaitForRequest, for another request.
    /// </summary>
    IEnumerator WaitForRequestOne(WWW wwwOne)
    {
        yield return wwwOne;

    }




    /// <summary>
    /// Encodes Pbyter and posts the form body raw with an octet-stream header. On success the reply
    /// text becomes ThumbName and UploadAFileA starts. On error it stops without a message.
    /// </summary>
    public IEnumerator UploadAFile(string uploadUrl)
    {

        yield return new WaitForEndOfFrame();
        Pbyter.Apply();
        byter = Pbyter.EncodeToJPG(100);
        WWWForm form = new WWWForm();

        Dictionary<string, string> headers = new Dictionary<string, string>(1);
        headers.Add("Content-Type", "application/octet-stream");
        form.AddBinaryData("POSTDATA", byter);
        // The given header sets the content type for the raw form bytes.
        WWW w = new WWW(uploadUrl, form.data, headers);

        yield return w;
        if (w.error == null)
        {


            ThumbName = w.text;
            if (pelle == "Русский")
            {
                StartCoroutine(UploadAFileA("https://cartoon-gallery.example/ru/animation/script/ga.pl"));
            }
            else
            {
                StartCoroutine(UploadAFileA("https://cartoon-gallery.example/animation/script/ga.pl"));
            }





        }
    }
    /// <summary>
    /// Same as UploadAFile, for screenShot. The reply becomes SheetName, then PostInf starts; an
    /// error stops without a message.
    /// </summary>
    public IEnumerator UploadAFileA(string uploadUrl)
    {

        yield return new WaitForEndOfFrame();
        byter = screenShot.EncodeToJPG(100);
        WWWForm form = new WWWForm();

        Dictionary<string, string> headers = new Dictionary<string, string>(1);
        headers.Add("Content-Type", "application/octet-stream");
        form.AddBinaryData("POSTDATA", byter);
        WWW w = new WWW(uploadUrl, form.data, headers);

        yield return w;
        if (w.error == null)
        {


            SheetName = w.text;
            if (pelle == "Русский")
            {
                StartCoroutine(PostInf("https://cartoon-gallery.example/ru/animation/script/utf/g.pl"));
            }
            else
            {
                StartCoroutine(PostInf("https://cartoon-gallery.example/animation/script/utf/g.pl"));

            }






        }
    }

    /// <summary>
    /// Posts the frame count, both names, the title from multname, the author from namo, the
    /// description, camshots and fixed fields. On success it reads the page id from the reply and
    /// shows the go button.
    /// </summary>
    public IEnumerator PostInf(string uploadUrl)
    {

        yield return new WaitForEndOfFrame();
        WWWForm form = new WWWForm();


        form.AddField("num", nfr);
        form.AddField("action", "send");
        form.AddField("tmber", ThumbName);
        form.AddField("imagy", SheetName);
        form.AddField("tugz", "eto novaya animashka");
        form.AddField("namem", multname.text);
        form.AddField("autorname", namo.text);
        form.AddField("opiso", description.text);
        form.AddField("kadros", "");
        form.AddField("po", "");
        form.AddField("dob", "");
        form.AddField("bnam", "");
        form.AddField("cameraShotEst", camshots.ToString() ?? "");
        form.AddField("fpsoValue", "20");
        form.AddField("fromWhat", "EXE20RU");
        WWW w = new WWW(uploadUrl, form);
        yield return w;
        if (w.error != null)
        {

            solo.text = " Error Uploading ";

        }
        else
        {
            // Waits for the end of the frame before reading the reply.
            yield return new WaitForEndOfFrame();
            // The reply is split on '&', and the fourth part on '='. For example,
            // "a=1&b=2&c=3&id=42" gives 42. It needs at least four parts, the fourth containing
            // '='.
            string[] pairs = w.text.Split("&"[0]);
            string[] idPair = pairs[3].Split("="[0]);
            if (pelle == "Русский")
            {
                solo.text = "Мультфильм загружен на сервер. Страница создана и может быть опубликована в галерее. Самое время открыть страничку и поделиться мультиком с друзьями!";
                goButt.SetActive(true);
                // The go button becomes visible and points at the page for that id.
                goButt.GetComponent<moregames>().adress = "https://cartoon-gallery.example/ru/animation/cards/" + idPair[1] + "";
            }
            else
            {
                solo.text = "Cartoon was uploaded to server. The page has been created and could be published to the Animate.Space gallery. It's time to open this page and share your cartoon with friends!";

                if (pelle == "Português")
                {
                    solo.text = "O desenho animado foi carregado no servidor. A página foi criada e pode ser publicada na galeria Animate.Space. É hora de abrir esta página e compartilhar seu desenho animado com os amigos!";
                }

                if (pelle == "Deutsche")
                {
                    solo.text = "Cartoon wurde auf den Server hochgeladen. Die Seite wurde erstellt und konnte in der Animate.Space-Galerie veröffentlicht werden. Es ist an der Zeit, diese Seite zu öffnen und Ihren Cartoon mit Freunden zu teilen!";
                }

                if (pelle == "Français")
                {
                    solo.text = "Le dessin animé a été téléchargé sur le serveur. La page a été créée et pourrait être publiée dans la galerie Animate.Space. Il est temps d'ouvrir cette page et de partager votre dessin animé avec vos amis\u00A0!";
                }

                if (pelle == "日本")
                {
                    solo.text = "漫画がサーバーにアップロードされました。 ページが作成され、Animate.Space ギャラリーに公開できるようになりました。 このページを開いて、あなたの漫画を友達と共有しましょう!";
                }

                if (pelle == "Español")
                {
                    solo.text = "La caricatura se subió al servidor. La página se ha creado y podría publicarse en la galería Animate.Space. ¡Es hora de abrir esta página y compartir tu caricatura con amigos!";
                }
                goButt.SetActive(true);
                goButt.GetComponent<moregames>().adress = "https://cartoon-gallery.example/animation/cards/" + idPair[1] + "";
            }
        }



    }
}
