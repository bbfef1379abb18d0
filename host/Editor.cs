/*
 * Builds the editor scene by hand. It first creates the world objects: the camera carrying the
 * editing components, the canvas quad, the stroke template, the selection objects, the far-off
 * probes and the board. It then builds the UI tree under one canvas, and it finishes by assigning
 * the cross references the scene components read. Starts run in creation order, which is why some
 * groups are made before others. The sizes tie together: the canvas is 682x358 pixels at 0.02
 * units each, the capture camera and ScreenCapture match it, and App.State reports the canvas
 * rectangle through paint.pdl.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>
        /// The clipart base is handed to three users: the upload dialog with "save" appended, the
        /// browse button with "search" appended, and the card template as it is.
        /// </summary>
        const string Clipart = "https://cliparts.example/clipart/";

        /// <summary>
        /// SampleScene: the editor. The world: the camera looks along +z from z=-10 at the 682x358
        /// canvas (0.02 world units a pixel) at z=1, strokes at z=0, the board behind at z=2, the
        /// selection and handles in front; probes wait far off screen. The UI: tools, panels,
        /// frames, clipart, navigation and rewarded offers.
        /// </summary>
        static void Editor()
        {
            // ---- the world
            var cam = Make.World("MainCamera", 0, 0, -10, "MainCamera");
            // Orthographic size 5 shows 10 world units vertically, which is 500 canvas pixels at
            // 0.02 units each, a little more than the canvas's 358. The ZoomSlider later starts at
            // the same 5.
            cam.AddComponent<Camera>().orthographicSize = 5;
            // The normal component is the one App.State reads for mode, keyNum, nfr, playM and the
            // selector; its fields are filled in the reference block at the end.
            var ed = cam.AddComponent<normal>();
            var paint = cam.With<Paint>(p => p.tval = 10);
            // The capture size of 682x358 equals the canvas texture in pixels, so one captured
            // pixel maps to one canvas pixel.
            var capture = cam.With<ScreenCapture>(c => { c.resWidth = 682; c.resHeight = 358; });
            var square = cam.AddComponent<SelectionSquare>();
            var pinch = cam.AddComponent<PinchAndZoom>();
            cam.AddComponent<resetMee>();

            // This camera starts inactive. Its orthographic size of 3.58 is half of 358 pixels
            // times 0.02, so its view is exactly the canvas's 7.16 units high.
            var captureCam = Make.World("CaptureCam", 0, 0, -10, active: false);
            captureCam.AddComponent<Camera>().orthographicSize = 3.58f;
            // At z=1 the canvas lies behind the strokes at z=0, as seen from the camera at z=-10.
            var canvasQuad = Make.World("CanvasQuad", 0, 0, 1);
            // The 682x358 texture is the pixel canvas. The collider matches it in world units: 682
            // × 0.02 = 13.64 by 358 × 0.02 = 7.16.
            canvasQuad.AddComponent<MeshRenderer>().material = new Material { mainTexture = new Texture2D(682, 358) };
            canvasQuad.AddComponent<BoxCollider>().size = new Vector3(13.64f, 7.16f, 0.1f);
            // The webcam quad starts inactive at z=0.9, just in front of the canvas. Both the
            // editor and the camera button receive it.
            var webcam = Make.World("WebcamQuad", 0, 0, 0.9f, active: false);
            webcam.AddComponent<MeshRenderer>().material = new Material();
            // LinesRoot is the parent given as papa to the stroke template, save, upload, shoot
            // and background components, and as LinesRoot to the editor.
            var lines = Make.World("LinesRoot", 0, 0, 0);
            // The stroke template is inactive and tagged line. Its black LineRenderer is 0.1 wide,
            // the same value the start and end width sliders start from.
            var line = Make.World("TemplateLine", 0, 0, 0, "line", false);
            var lr = line.AddComponent<LineRenderer>();
            lr.material = new Material();
            lr.startColor = lr.endColor = Color.black;
            lr.startWidth = lr.endWidth = 0.1f;
            line.AddComponent<PolygonCollider2D>();
            // The template's myLine is given the camera, both end handles, the lines root and the
            // pick-stroke button in the reference block.
            var strokeTemplate = line.AddComponent<myLine>();

            // From the camera, Selector at z=-0.2 and Collector at z=-0.5 sit in front of the
            // strokes, and the two handles at z=-1 are nearest of all.
            var selector = Make.World("Selector", 0, 0, -0.2f);
            selector.AddComponent<BoxCollider2D>();
            selector.AddComponent<Rigidbody2D>();
            selector.AddComponent<MeshRenderer>();
            // addsel keeps selectedUnits, whose count App.State prints as selected.
            var sel = selector.AddComponent<addsel>();
            var rotate = selector.AddComponent<RotateObj>();
            var collector = Make.World("Collector", 0, 0, -0.5f);
            collector.AddComponent<BoxCollider>();
            collector.AddComponent<dragger>();
            var handleA = Make.World("HandleA", 0, 0, -1);
            handleA.AddComponent<BoxCollider>();
            var endA = handleA.AddComponent<drag1>();
            var handleB = Make.World("HandleB", 0, 0, -1);
            handleB.AddComponent<BoxCollider>();
            var endB = handleB.AddComponent<drag2>();
            // Layer 2 is Unity's built-in Ignore Raycast layer.
            var pipi = Make.World("PipiCollider", 0, 0, 0, "pipi");
            pipi.layer = 2;
            pipi.AddComponent<MeshCollider>();
            var marker = Make.World("RotMarker", 0, 0, 0);
            // This one fill material is shared by the fill probe, the fill-contour button and the
            // editor.
            var fillMat = new Material { name = "fill" };
            // The three probes sit at separate points tens of thousands of units away, outside any
            // view and apart from each other. No variable keeps the hit probe.
            var fillProbe = Make.Probe<megazal>("FillProbe", -50000, -50000);
            var eraserProbe = Make.Probe<sterka>("EraserProbe", -60000, -60000);
            Make.Probe<zalcheck>("HitProbe", -70000, -70000);
            // At z=2 the board is the farthest object, and its 1000-unit square collider spreads
            // behind the canvas and everything else.
            var board = Make.World("Board", 0, 0, 2);
            board.AddComponent<BoxCollider>().size = new Vector3(1000, 1000, 0.1f);
            // Also a 2D outline, so megazal's check for a 2D collider at the tap keeps a new fill.
            board.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-500, -500), new Vector2(500, -500), new Vector2(500, 500), new Vector2(-500, 500) };
            // doska gets the longest reference list below: the selection buttons, both handles,
            // the width sliders and the settings and brush panels.
            var desk = board.AddComponent<doska>();
            // The onion skin goes to the editor, ScreenCapture, save, the onion button, the camera
            // button and the background component.
            var onion = Make.World("OnionSkin", 0, 0, 0);
            var gryszha = Make.World("Gryszha", 0, 0, -0.5f);
            // Only the BGADD component is kept; its object is handed on as vaza to paint and as
            // bgdd to shoot and both frame tabs.
            var bg = Make.World("BgAdd", 0, 0, 0).AddComponent<BGADD>();

            // ---- the UI: Panels is what "hide UI" hides
            var ui = Make.Canvas();
            // The help panel, ads panel, hide button and selection rectangle hang from the canvas
            // itself rather than Panels, so hiding Panels leaves them in place.
            var panels = Make.Ui("Panels", ui);

            // Brush panel first: its buttons start (setting the width) before the pixel/vector switch closes the panel.
            var brushPanel = Make.Ui("BrushPanel", panels, "brushhPan");
            Make.Button<CloseBrushPanel>("CloseBrushButton", brushPanel, c => c.VzhopuGoogleEbat3);
            var brushButton = Make.Button<brush>("BrushButton", brushPanel, b => b.setbrush);
            var formPix = Make.Button<setBrushFormPix>("BrushFormPixButton", brushPanel, b => b.kakahulya);
            // Each brush-form button gets a ghost child and a row of blank brush entries: 11 for
            // the pixel form and 3 for the vector form.
            formPix.brushGhost = Make.Ui("PixGhost", formPix.gameObject);
            formPix.Brushes = Make.Blanks(11);
            var formVect = Make.Button<setBrushFormVect>("BrushFormVectButton", brushPanel, b => b.kakahulya);
            formVect.brushGhost = Make.Ui("VectGhost", formVect.gameObject);
            formVect.Brushes = Make.Blanks(3);
            // These three values line up one for one with the three vector brush entries.
            formVect.a = new[] { 0, 4, 10 };
            var sizePix = Make.Button<setBrushSizePix>("BrushSizePixButton", brushPanel, b => b.kakasha);
            // Each size button owns a text label and a size image as its own children.
            sizePix.bstext = Make.Label("PixSizeText", sizePix.gameObject);
            sizePix.bSize = Make.Ui("PixSize", sizePix.gameObject);
            var sizeVect = Make.Button<setBrushSizeVect>("BrushSizeVectButton", brushPanel, b => b.kakasha);
            sizeVect.bstext = Make.Label("VectSizeText", sizeVect.gameObject);
            sizeVect.bSize = Make.Ui("VectSize", sizeVect.gameObject);
            var caps = Make.Button<endcapverticles>("CapButton", brushPanel, c => c.endcapv);
            caps.a = 5;
            // Both width sliders run from 0.01 to 5 and start at 0.1. Each listener calls the
            // width component attached to that same slider object, which holds the slider as
            // blend.
            var startWidth = Make.Slider("StartWidthSlider", brushPanel, 0.01f, 5, 0.1f);
            var endWidth = Make.Slider("EndWidthSlider", brushPanel, 0.01f, 5, 0.1f);
            var startTolst = startWidth.gameObject.With<startTolst>(s => s.blend = startWidth);
            var endTolst = endWidth.gameObject.With<endTolst>(s => s.blend = endWidth);
            startWidth.onValueChanged.AddListener(_ => startTolst.setEndTolst());
            endWidth.onValueChanged.AddListener(_ => endTolst.setEndTolst());
            // DistPSlider gets no listener; the editor is given it as distP.
            var distP = Make.Slider("DistPSlider", brushPanel, 0, 3, 1);
            // The button that toggles the brush panel sits on Panels, outside the panel it is
            // given as scV.
            var brushes = Make.Button<hideshowlinessett>("BrushPanelButton", panels, h => h.SasakaHujaka, "ButtOnOfBrushPan");
            brushes.scV = brushPanel;

            // Tools
            var switcher = Make.Button<vectPixel>("VecPixSwitch", panels, v => v.zlpa);
            var pencil = Make.Button<penpix>("PencilButton", panels, p => p.kaka);
            var pipette = Make.Button<picker>("PickerButton", panels, p => p.kaka);
            var eraser = Make.Button<sterkapix>("EraserButton", panels, s => s.kaka);
            var bucket = Make.Button<onoffill>("FillButton", panels, o => o.zlpa);
            var plain = Make.Button<normline>("PlainLineButton", panels, n => n.Sasaka);
            var single = Make.Button<odinokko>("OdinokkoButton", panels, o => o.kusi);
            var solid = Make.Button<sopli>("SopliButton", panels, s => s.kusi);
            var tornadoB = Make.Button<tornado>("TornadoButton", panels, t => t.Sasaka);
            var zandodoB = Make.Button<zandodo>("ZandodoButton", panels, z => z.Sasaka);
            var square4 = Make.Button<kvadro>("KvadroButton", panels, k => k.Sasaka);
            square4.FuckMicrosoft = 10;
            var skip = Make.Button<propuskline>("PropuskButton", panels, p => p.Sasaka);
            skip.sa = 5;
            var vecFill = Make.Button<toglezal>("VecFillModeButton", panels, t => t.zlpa);
            var pick = Make.Button<VectorPartDrag>("PickStrokeButton", panels, v => v.kaka);
            // The non-generic Make.Button returns the GameObject itself, so SelectButton,
            // EditEndsButton and CopyButton can join the switcher's list directly later.
            var select = Make.Button("SelectButton", panels, ed.SelectTool);
            var editEnds = Make.Button("EditEndsButton", panels, ed.EditEnds);
            Make.Button("UndoButton", panels, ed.Undo);
            var rot = Make.Button<roton>("RotateButton", panels, r => r.onn);
            var scale = Make.Button<scaleon>("ScaleButton", panels, s => s.onn);
            var delSel = Make.Button<delsel>("DeleteSelButton", panels, d => d.Gavnoza);
            var copy = Make.Button("CopyButton", panels, sel.loh);
            var groupB = Make.Button<group>("GroupButton", panels, g => g.groupUs);
            // Ungroup and fill-contour start inactive. The pick-stroke button is given both, and
            // doska is given both as well.
            var ungroupB = Make.Button<ungroup>("UngroupButton", panels, u => u.bibi, active: false);
            var join = Make.Button<loinlines>("JoinLinesButton", panels, l => l.kiki);
            var contour = Make.Button<zalivkaVector>("FillContourButton", panels, z => z.kaka, active: false);
            var iso = Make.Button<isolate>("IsolateButton", panels, i => i.isolater);
            var physics = Make.Button<addrgbody>("PhysicsButton", panels, a => a.rigggg);
            // Magnet and ring share the typedrag component and one wiring loop. The editor keeps
            // both, and the two end handles keep the magnet.
            var magnet = Make.Button<typedrag>("MagnetToggle", panels, t => t.kaka);
            var ring = Make.Button<typedrag>("RingToggle", panels, t => t.kaka);
            // DelBgButton is an editor-method button; the background component is handed its
            // object as delbutt.
            var delBg = Make.Button("DelBgButton", panels, bg.SratVGovno, "vgavno");
            var save = Make.Button<savegame>("SaveButton", panels, s => s.save);
            // The seven translations follow the option order of LanguageDropdown, English first.
            Make.Translated("SaveLabel", save.gameObject, "Save", "Сохранить", "Speichern", "Guardar", "Enregistrer", "Salvar", "保存");
            var saveSplash = Make.Ui("SaveSplash", panels, active: false);
            var onionButton = Make.Button<prewFrame>("OnionButton", panels, p => p.pressa);
            // ShootButton has no click action. Its presses arrive through PressHand's OnPress,
            // which is wired to ShootCamButt.OnPress.
            var shoot = Make.Button("ShootButton", panels, null).AddComponent<ShootCamButt>();
            shoot.gameObject.AddComponent<PressHand>().OnPress.AddListener(shoot.OnPress);
            var camera = Make.Button<onOffCam>("CameraButton", panels, o => o.mePress);

            // Colour and width
            var colourPanel = Make.Ui("ColourPanel", panels, "colPan", false);
            var colours = Make.Button<hideShowL>("ColourPanelButton", panels, h => h.SasakaHujaka, "ButtOnOfColPan");
            colours.num = 1;
            colours.scV = colourPanel;
            Make.Button<closeColorPanel>("CloseColourButton", colourPanel, c => c.VzhopuGoogleEbat);
            var alpha = Make.Slider("AlphaSlider", panels, 0, 1, 1);
            var width = Make.Slider("WidthSlider", panels, 0.1f, 5, 1);
            // Three swatches, each a setcolor with its colour in tra. The swatch loop further down
            // gives each the camera, selector, line template and alpha slider.
            var swatches = new[] { ("RedSwatch", new Color(1, 0, 0)), ("GreenSwatch", new Color(0, 1, 0)), ("BlueSwatch", new Color(0, 0, 1)) }
                .Select(s => { var c = Make.Button<setcolor>(s.Item1, colourPanel, x => x.setcol); c.tra = s.Item2; return c; }).ToList();
            var current = Make.Ui("CurrentColour", panels).GetComponent<Image>();
            var colourType = Make.Button<changeColorType>("ColourTypeButton", colourPanel, c => c.settypeo);
            colourType.colorTypes = Make.Blanks(3);
            colourType.colorST = colourType.gameObject;
            // v runs from 0 to 3 inclusive, so this makes four buttons, RandColourButton0 to
            // RandColourButton3, each with vval equal to v.
            for (int v = 0; v <= 3; v++)
            {
                var rand = Make.Button<setRndColor>("RandColourButton" + v, colourPanel, r => r.setRnd);
                rand.vval = v;
                rand.cam = cam;
            }
            var randBlend = Make.Button<RandBlend>("RandBlendButton", colourPanel, r => r.lapa);
            var randTolst = Make.Button<RandTolst>("RandTolstButton", colourPanel, r => r.lapa);
            var randForm = Make.Button<randforma>("RandFormaButton", colourPanel, r => r.lapa);
            // The gradient swatches have their own panel: opening it takes the line's colours.
            var gradient = Make.Ui("GradientPanel", panels, active: false);
            // The gradient panel starts hidden. GradientButton receives it as pnl and
            // GradientClose as mypdl, the pattern every close button here follows.
            Make.Button<openthis>("GradientButton", panels, o => o.bee).pnl = gradient;
            Make.Button<zakmob>("GradientClose", gradient, z => z.vkl).mypdl = gradient;
            var gradStart = Make.Button<startColorSet>("GradStart", gradient, g => g.setme);
            var gradEnd = Make.Button<endColorSet>("GradEnd", gradient, g => g.setme);
            var material = Make.Button<setMat>("MaterialButton", colourPanel, m => m.setmat);
            material.jj = new Material();
            // setblend sits on the alpha slider itself. The slider's one listener calls both
            // setblend and the opacity button, so a single change updates both.
            var setBlend = alpha.gameObject.AddComponent<setblend>();
            var opacity = Make.Button<setBrushBlendVect>("OpacityButton", panels, o => o.kakasha);
            opacity.bstext = Make.Label("OpacityText", opacity.gameObject);
            opacity.bSize = Make.Ui("OpacitySize", opacity.gameObject).GetComponent<Image>();
            alpha.onValueChanged.AddListener(_ => { setBlend.setblnd(); opacity.changeFromSlider(); });
            // Width changes reach the vector size button through toto.
            width.onValueChanged.AddListener(_ => sizeVect.toto());

            // Settings
            var settingsPanel = Make.Ui("SettingsPanel", panels, "settingsPan");
            Make.Button<CloseSettingsPanel>("CloseSettingsButton", settingsPanel, c => c.VzhopuGoogleEbat2);
            // Option order matters: App.Set picks options by this text, and the translated labels
            // list languages in the same order.
            var language = Make.Dropdown("LanguageDropdown", settingsPanel, "English", "Русский", "Deutsche", "Español", "Français", "Português", "日本");
            var chooser = language.gameObject.With<switchLanguage>(s => s.lango = language);
            // The saved language picks the option with the same text. A missing or unknown name
            // gives -1, which is clamped to 0, English. The listener is added afterwards, so this
            // assignment does not call kukaLa.
            language.value = System.Math.Max(0, language.options.FindIndex(o => o.text == PlayerPrefs.GetString("language")));
            language.onValueChanged.AddListener(_ => chooser.kukaLa());
            // AutoSave starts on and is handed as AutoSaveTgl to the thumbs, add, play, stop,
            // publish, both tabs and browse. AutoFrame starts off and goes to the editor as
            // automatico.
            var autoSave = Make.Toggle("AutoSaveToggle", settingsPanel, true);
            var autoFrame = Make.Toggle("AutoFrameToggle", settingsPanel, false);
            var guard = autoFrame.gameObject.With<ofif>(o => o.cam = cam);
            // The listener is attached after the toggle is built, so building the scene never
            // calls tobik.
            autoFrame.onValueChanged.AddListener(_ => guard.tobik());
            var correct = Make.Toggle("CorrectToggle", settingsPanel, false);
            // The settings button starts first: its setspeed.LoadSpeed() runs before setspeed knows the cartoon
            // and it hides the panel, so setspeed's own Start, when the panel opens, restores the saved
            // speed instead of storing 6 over it.
            var settings = Make.Button<hideshowbut>("SettingsButton", panels, h => h.SasakaHujaka, "ButtOnOfSetPan");
            // Speed runs from 1 to 30 and starts at 6; its own listener calls shkura on the
            // setspeed component beside it.
            var speed = Make.Slider("SpeedSlider", settingsPanel, 1, 30, 6);
            var setSpeed = speed.gameObject.With<setspeed>(s => s.speed = speed);
            speed.onValueChanged.AddListener(_ => setSpeed.shkura());
            settings.scV = settingsPanel;
            // The settings button gets both the panel and the speed slider's object.
            settings.slder = speed.gameObject;

            // Frames: the strip (frames or clipart drafts), its tabs, add, play, delete
            var strip = Make.Ui("FramesStrip", panels);
            var framesPanel = Make.Ui("FramesPanel", strip);
            framesPanel.AddComponent<ScrollRect>();
            var frames = Make.Ui("FramesContent", framesPanel);
            var drafts = Make.Ui("ClipartDraftsPanel", strip, active: false);
            var stripShown = Make.Ui("StripShown", panels);
            var stripHidden = Make.Ui("StripHidden", panels);
            // StripShown and StripHidden mark the strip's two positions, the hidden one 400 units
            // lower; showhidepanel receives the strip and both markers.
            stripHidden.transform.localPosition = new Vector3(0, -400, 0);
            var stripToggle = Make.Button<showhidepanel>("StripToggle", panels, s => s.HidePanel);
            stripToggle.hideScroll = (RectTransform)strip.transform;
            stripToggle.panelPlace = (RectTransform)stripHidden.transform;
            stripToggle.startPosPanel = (RectTransform)stripShown.transform;
            stripToggle.UpSpr = stripToggle.DownSpr = Make.Blank;
            stripToggle.gameObject.AddComponent<switchSwicher>();
            var addFrame = Make.Button<AddNewFrame>("AddFrameButton", panels, a => a.zhaba);
            var playB = Make.Button<play>("PlayButton", panels, p => p.playM);
            // Play and Stop are two play components. Stop starts inactive, playB alone gets vval
            // 1, and both share pplay and sstop pointing at the two objects.
            var stopB = Make.Button<play>("StopButton", panels, p => p.playM, active: false);
            playB.vval = 1;
            var framesTab = Make.Button<kadroV>("FramesTab", panels, k => k.pizdaVgovne);
            var clipTab = Make.Button<kadroV>("ClipartTab", panels, k => k.pizdaVgovne);
            // The clipart tab differs from the frames tab only in kito = 1; the tab loop below
            // wires both the same way.
            clipTab.kito = 1;
            // The delete-frame alert starts hidden. DelFrameYes gets it as panel, DelFrameNo as
            // mypdl, and the frame template's delete button gets both the alert and the yes
            // button.
            var delAlert = Make.Ui("DelFrameAlert", panels, active: false);
            var delYes = Make.Button<delFromAlert>("DelFrameYes", delAlert, d => d.nahnah);
            delYes.cam = cam;
            delYes.panel = delAlert;
            Make.Button<zakmob>("DelFrameNo", delAlert, z => z.vkl).mypdl = delAlert;
            // Builds six draft slots, Draft1 to Draft6, numbered through num. Each has an image
            // child and a DeleteDraft child that points back at its slot as rootB. They sit in the
            // inactive drafts panel, so Find reaches them only once it is shown.
            for (int k = 1; k <= 6; k++)
            {
                var slot = Make.Button<Tthumb>("Draft" + k, drafts, t => t.setframe);
                slot.cam = cam;
                slot.num = k;
                Make.Raw("DraftImage", slot.gameObject).gameObject.With<TmyImg>(t => t.but = slot.gameObject);
                var drop = Make.Button<dermoll>("DeleteDraft", slot.gameObject, d => d.act);
                drop.cam = cam;
                drop.rootB = slot.gameObject;
            }

            // Clipart: browse the online library, share a draft
            var clipSplash = Make.Ui("ClipLoadingSplash", panels, active: false);
            var clipScroll = Make.Ui("ClipartScroll", panels, active: false);
            clipScroll.AddComponent<ScrollRect>();
            var clipContent = Make.Ui("ClipartContent", clipScroll);
            var search = Make.Field("ClipartSearch", panels);
            var dialog = Make.Ui("SaveClipartDialog", panels, active: false);
            var upload = dialog.AddComponent<saveToClipart>();
            upload.namo1 = Make.Field("AuthorInput", dialog);
            upload.namo2 = Make.Field("TagsInput", dialog);
            upload.rawImage = Make.Raw("ClipPreview", dialog);
            upload.alerto = Make.Label("ClipAlert", dialog, "Author: 3 letters or more; tags: 8 letters or more with a '-'").gameObject;
            upload.SaveClipartDialog = dialog;
            upload.cam = cam;
            upload.papa = lines;
            upload.doska = board;
            // The upload address is the clipart base with "save" appended.
            upload.adress = Clipart + "save";
            // SendClipartButton calls upload.moon and CancelClipartButton calls the share button's
            // sisinono; both components hold the same dialog as SaveClipartDialog.
            Make.Button("SendClipartButton", dialog, upload.moon);
            var share = Make.Button<savetoclip>("ShareClipartButton", panels, s => s.sisi);
            share.SaveClipartDialog = dialog;
            Make.Button("CancelClipartButton", dialog, share.sisinono);
            // The browse button gets its search field, content parent, card template and search
            // address in the reference block.
            var browse = Make.Button<loadClipart>("ClipartBrowseButton", panels, l => l.dello);

            // Navigation, help, menu, zoom, rewarded offers
            var shareAlert = Make.Ui("ShareAlert", panels, active: false);
            Make.Button<zakmob>("ShareAlertClose", shareAlert, z => z.vkl).mypdl = shareAlert;
            var publish = Make.Button<gogogo>("ShareButton", panels, g => g.samotyk);
            // The gallery, export and publish buttons differ in the string they hold as bu:
            // "load", "sheet" and "senda".
            Make.Button<toScene>("GalleryButton", panels, t => t.go).bu = "load";
            var export = Make.Button<sharesheet>("ExportButton", panels, s => s.go);
            export.cam = cam;
            export.bu = "sheet";
            // Zoom runs from 2 to 10 and starts at the camera's 5, writing straight into
            // orthographicSize. At 2 the view is 4 units high, 200 canvas pixels.
            var zoom = Make.Slider("ZoomSlider", panels, 2, 10, 5);
            zoom.onValueChanged.AddListener(v => cam.GetComponent<Camera>().orthographicSize = v);
            var zoomIn = Make.Button<zommidze>("ZoomIn", panels, z => z.gagaga);
            var zoomOut = Make.Button<zommidze>("ZoomOut", panels, z => z.gagaga);
            // ZoomIn is given who = 1, ZoomOut keeps the default, and both get the camera.
            zoomIn.who = 1;
            zoomIn.camerun = zoomOut.camerun = cam;
            // The help panel hangs from the canvas, not Panels, and starts hidden. showHelpo on
            // the menu sheet and the hide-UI button are both given it.
            var help = Make.Ui("HelpPanel", ui, active: false);
            Make.Translated("HelpText", help, "Draw on the canvas; add frames below and press Play.", "Рисуйте на холсте, добавляйте кадры внизу и нажмите «Играть».",
                "Zeichne auf der Leinwand, füge unten Bilder hinzu und drücke Abspielen.", "Dibuja en el lienzo, añade fotogramas abajo y pulsa Reproducir.",
                "Dessinez sur la toile, ajoutez des images en bas et appuyez sur Lecture.", "Desenhe na tela, adicione quadros abaixo e toque em Reproduzir.",
                "キャンバスに描き、下でコマを追加して再生を押します。");
            Make.Button<zakmob>("HelpCloseButton", help, z => z.vkl).mypdl = help;
            var menuSheet = Make.Ui("MenuSheet", panels);
            Make.Button<showHelpo>("HelpButton", menuSheet, s => s.goShowHelp).helpSplasho = help;
            var menu = Make.Button<closeopenmenu>("MenuButton", panels, c => c.kkko);
            // The menu button controls a one-sheet list, and both of its images are Make.Blank.
            menu.listOfSheet = new[] { menuSheet };
            menu.closeImage = menu.openImage = Make.Blank;
            // HideUIButton hangs from the canvas, so it stays when Panels is hidden. Its click is
            // wired to OnMouseUp, and it is given Panels and the help panel.
            var hide = Make.Button<hidesc>("HideUIButton", ui, h => h.OnMouseUp);
            hide.canv = panels;
            hide.helpPanel = help;
            var ads = Make.Ui("AdsPanel", ui);
            // checkRespond gets a caption, a text and three buttons, all children of AdsPanel.
            var respond = ads.AddComponent<checkRespond>();
            respond.caption = Make.Label("AdsCaption", ads, "Reward").gameObject;
            respond.textik = Make.Label("AdsText", ads).gameObject;
            // The ad service is not rebuilt: Yes starts an ad that always ends in the error.
            respond.yesbutton = Make.Button("AdsYesButton", ads, () => { respond.onStartRewardAds(); respond.AdError(); });
            // The No and Close buttons make the same scoto(0) call.
            respond.nobutton = Make.Button("AdsNoButton", ads, () => respond.scoto(0));
            respond.closebutton = Make.Button("AdsCloseButton", ads, () => respond.scoto(0));
            respond.visiblenot = 1;
            // The loop makes two reward offers, numbered 0 and 1 through myNumInPrefsList. Both
            // share the ads panel and the rewards holder.
            var rewards = Make.Obj("RewardsHolder", panels).With<rewardAds>(r => r.RewardVisible = 1);
            for (int n = 0; n < 2; n++)
            {
                var offer = Make.Button<gonna>("RewardButton" + (n + 1), panels, g => g.rara);
                offer.myNumInPrefsList = n;
                offer.panel = ads;
                offer.BB = rewards.gameObject;
            }
            // SelectionRect's RectTransform goes to SelectionSquare below.
            var selectionRect = Make.Ui("SelectionRect", ui);

            // Templates normal and loadClipart copy: parked under an inactive holder.
            var templates = Make.Ui("Templates", ui, active: false);
            // The thumb template is inactive inside the inactive holder. It is given the frames
            // tab as poiner and carries image and delete children that point back at it.
            var thumbT = Make.Button<thumb>("ThumbTemplate", templates, t => t.setframe, active: false);
            thumbT.cam = cam;
            thumbT.poiner = framesTab.gameObject;
            thumbT.AutoSaveTgl = autoSave;
            Make.Raw("ThumbImage", thumbT.gameObject).gameObject.With<myImg>(m => m.but = thumbT.gameObject);
            var delFrameT = Make.Button<delFrame>("DeleteFrame", thumbT.gameObject, d => d.act);
            delFrameT.cam = cam;
            delFrameT.rootB = thumbT.gameObject;
            delFrameT.panel = delAlert;
            delFrameT.yb = delYes.gameObject;
            // The clipart card carries a RawImage, which its disabled loadimg is given as Test,
            // with the clipart base as address.
            var card = Make.Button<LoadGalData>("ClipartCardTemplate", templates, l => l.zad);
            card.LoadingSplash = clipSplash;
            card.cam = cam;
            var cardImage = card.gameObject.AddComponent<RawImage>();
            card.gameObject.With<loadimg>(l => { l.adress = Clipart; l.Test = cardImage; l.enabled = false; });

            // ---- inspector references
            ed.selector = selector;
            ed.dragger = collector;
            ed.line = line;
            ed.saveScript = save.gameObject;
            ed.automatico = autoFrame;
            ed.correct = correct;
            ed.colima = current;
            ed.tolsti = width;
            ed.distP = distP;
            ed.blander = alpha;
            ed.webcam = webcam;
            // jj is the webcam quad's own material, the one made with it above.
            ed.jj = webcam.GetComponent<MeshRenderer>().sharedMaterial;
            ed.prewG = onion;
            ed.prewb = onionButton.gameObject;
            ed.poki1 = handleA;
            ed.poki2 = handleB;
            ed.ring = ring.gameObject;
            ed.eraser = eraser.gameObject;
            ed.zalupitta = fillProbe.gameObject;
            // delAlert here is the string "1"; the alert object itself goes to the delete-frame
            // buttons instead.
            ed.delAlert = "1";
            ed.vectPixel = switcher.gameObject;
            ed.LinesRoot = lines;
            // The editor gets the thumb template, the content object of the frames list, and the
            // drafts panel.
            ed.thumbTemplate = thumbT.gameObject;
            ed.thumbStrip = frames;
            ed.draftStrip = drafts;
            ed.fillMat = fillMat;
            ed.sterka = eraserProbe.gameObject;
            ed.magnet = magnet.gameObject;
            ed.joinLines = join.gameObject;

            // paint.pdl is the canvas quad whose collider App.State projects into the canvas
            // rectangle.
            paint.zmb = selector;
            paint.collector = collector;
            paint.fillb = bucket.gameObject;
            paint.vaza = bg.gameObject;
            paint.relict = line;
            paint.trigg = switcher.gameObject;
            paint.vcam = paint.pdl = canvasQuad;
            // ScreenCapture gets the onion skin and the inactive capture camera.
            capture.prew = onion;
            capture.cam = captureCam;
            square.dello = delSel.gameObject;
            square.trigg = switcher.gameObject;
            square.tolst = width.gameObject;
            square.blendamed = alpha.gameObject;
            square.collector = collector;
            square.zomb = selector;
            square.cam = cam;
            // The cast works because Make.Ui objects carry RectTransforms; the strip markers are
            // cast the same way.
            square.selectionSquareTrans = (RectTransform)selectionRect.transform;
            // Pinch zoom is given the ZoomSlider, whose listener is what sets the camera's
            // orthographic size.
            pinch.zoom = zoom;
            pinch.gryszha = gryszha;

            strokeTemplate.norma = cam;
            strokeTemplate.poa = handleA;
            strokeTemplate.pob = handleB;
            strokeTemplate.papa = lines;
            strokeTemplate.btnDrag = pick.gameObject;
            // addsel gets the group button as joinbtn and the pick-stroke button as vectdragbtn.
            sel.joinbtn = groupB.gameObject;
            sel.dello = delSel.gameObject;
            sel.trig = switcher.gameObject;
            sel.norma = cam;
            sel.collector = collector;
            sel.vectdragbtn = pick.gameObject;
            rotate.totta = marker;
            rotate.collector = collector;
            // Both end handles get the magnet toggle and the main camera.
            endA.magnetBtn = endB.magnetBtn = magnet.gameObject;
            endA.cam = endB.cam = cam;
            // The fill probe gets the alpha slider, the line template, the shared fill material
            // and the camera.
            fillProbe.blend = alpha;
            fillProbe.relict = line;
            fillProbe.mat = fillMat;
            fillProbe.cam = cam;
            eraserProbe.risa = cam;
            desk.zalBtn = contour.gameObject;
            desk.setpnl = settingsPanel;
            desk.scalebutt = scale.gameObject;
            desk.rotbut = rot.gameObject;
            desk.blendamed = alpha.gameObject;
            desk.tolst = width.gameObject;
            desk.delsel = delSel.gameObject;
            desk.copb = copy;
            desk.dragger = collector;
            desk.selector = selector;
            desk.cam = cam;
            desk.poa = handleA;
            desk.pob = handleB;
            desk.join = groupB.gameObject;
            desk.obja = pick.gameObject;
            desk.seett = settings.gameObject;
            desk.bp = brushPanel;
            desk.endtolst = endWidth.gameObject;
            desk.starttolst = startWidth.gameObject;
            desk.unjoin = ungroupB.gameObject;
            // A control whose presses keep the selection; unset, every background press would count as one.
            desk.hndl = zoom.gameObject;
            // The background component gets both the main camera and the capture camera.
            bg.papa = lines;
            bg.pf = onion;
            bg.cb = canvasQuad;
            bg.delbutt = delBg;
            bg.Maincam = cam;
            bg.cam = captureCam;

            switcher.bp = brushPanel;
            switcher.eraser = eraser.gameObject;
            switcher.panc = plain.gameObject;
            switcher.cam = cam;
            // The switcher gets two lists: pixvsbl holds the pencil and picker objects.
            switcher.pixvsbl = new[] { pencil.gameObject, pipette.gameObject };
            // vectvsbl holds fourteen tool objects plus EditEnds and Copy, sixteen in all.
            switcher.vectvsbl = new Component[] { plain, single, solid, tornadoB, zandodoB, square4, skip, vecFill, pick, rot, scale, delSel, iso, physics }
                .Select(c => c.gameObject).Concat(new[] { editEnds, copy }).ToArray();
            switcher.fillb = bucket.gameObject;
            // The switcher's two labels are translated in the dropdown's language order.
            switcher.spritePix = switcher.spriteVect = Make.Blank;
            switcher.textPix = Make.Translated("PixelLabel", switcher.gameObject, "Pixels", "Пиксели", "Pixel", "Píxeles", "Pixels", "Pixels", "ピクセル").gameObject;
            switcher.textVect = Make.Translated("VectorLabel", switcher.gameObject, "Vector", "Вектор", "Vektor", "Vector", "Vecteur", "Vetor", "ベクター").gameObject;
            switcher.selectBut = select;
            // The four pixel tools and the plain-line button are cross-assigned each other's
            // objects as eraser, panc, zalivka, pipetka and pan.
            pencil.eraser = pipette.eraser = bucket.eraser = eraser.gameObject;
            pencil.panc = pipette.panc = eraser.panc = bucket.panc = plain.gameObject;
            pencil.zalivka = pipette.zalivka = eraser.zalivka = bucket.gameObject;
            pencil.pipetka = eraser.pipetka = bucket.pipetka = plain.pipetka = pipette.gameObject;
            pipette.pan = eraser.pan = bucket.pan = pencil.gameObject;
            // Eleven drawing tools share the main camera. All of them except PropuskButton also
            // get the switcher as trigg.
            pencil.cam = pipette.cam = eraser.cam = bucket.cam = plain.cam = single.cam = solid.cam = tornadoB.cam = zandodoB.cam = square4.cam = skip.cam = cam;
            pencil.trigg = pipette.trigg = eraser.trigg = bucket.trigg = plain.trigg = single.trigg = solid.trigg = tornadoB.trigg = zandodoB.trigg = square4.trigg = switcher.gameObject;
            pencil.spritePix = pencil.spriteVect = pipette.spritePix = pipette.spriteVect = Make.Blank;
            eraser.spritePix = eraser.spriteVect = bucket.spritePix = bucket.spriteVect = Make.Blank;
            vecFill.cam = pick.cam = delSel.cam = groupB.cam = ungroupB.cam = join.cam = contour.cam = cam;
            pick.zalBtn = contour.gameObject;
            pick.ungbtn = ungroupB.gameObject;
            // Eight selection components get Selector as zomb; rotate, scale, isolate and physics
            // also get the board.
            rot.zomb = scale.zomb = groupB.zomb = ungroupB.zomb = join.zomb = contour.zomb = iso.zomb = physics.zomb = selector;
            rot.doska = scale.doska = iso.doska = physics.doska = board;
            contour.mat = fillMat;
            contour.clicked = pick.gameObject;
            // Magnet and ring both get Make.Blank sprites and the camera.
            foreach (var t in new[] { magnet, ring })
            {
                t.spriteDflt = t.spriteOnce = Make.Blank;
                t.cam = cam;
            }
            // Save gets its splash, Gryszha, the board, the lines root, the onion skin and the
            // camera.
            save.saveSplash = saveSplash;
            save.gryszha = gryszha;
            save.doska = board;
            save.papa = lines;
            save.prewG = onion;
            save.cam = cam;
            onionButton.pf = onion;
            onionButton.main = cam;
            // Shoot gets the background, the save button, the lines root and both cameras.
            shoot.bgdd = bg.gameObject;
            shoot.saveButt = save.gameObject;
            shoot.papa = lines;
            shoot.Maincam = cam;
            shoot.cam = captureCam;
            // The camera button gets the onion skin, the shoot button, the camera and the webcam
            // quad.
            camera.prewG = onion;
            camera.shootBut = shoot.gameObject;
            camera.cam = cam;
            camera.webcam = webcam;

            // The brush button and the pixel form share the camera and the eraser, and both size
            // buttons read the WidthSlider.
            brushButton.cam = formPix.cam = cam;
            brushButton.brushNum = 8;
            brushButton.eraser = formPix.eraser = eraser.gameObject;
            sizePix.tolstost = sizeVect.tolstost = width;
            // Seven brush and colour components share the line template as relict.
            formVect.relict = caps.relict = startTolst.relict = endTolst.relict = setBlend.relict = opacity.relict = material.relict = line;
            setBlend.blend = alpha;
            opacity.blendo = alpha;
            // Each swatch gets the camera, the selector, the line template and the alpha slider.
            foreach (var s in swatches)
            {
                s.cam = cam;
                s.selector = selector;
                s.relict = line;
                s.blend = alpha;
            }
            colourType.cam = cam;
            randBlend.cam = randTolst.cam = randForm.cam = cam;
            randBlend.spriteOm = randBlend.spriteOff = randTolst.spriteOm = randTolst.spriteOff = randForm.spriteOm = randForm.spriteOff = Make.Blank;
            gradStart.cam = gradEnd.cam = cam;
            // The two gradient ends point at each other's objects.
            gradStart.endd = gradEnd.gameObject;
            gradEnd.sta = gradStart.gameObject;

            // Add, play, stop and publish share the camera and the AutoSave toggle.
            addFrame.cam = playB.cam = stopB.cam = publish.cam = cam;
            addFrame.AutoSaveTgl = playB.AutoSaveTgl = stopB.AutoSaveTgl = publish.AutoSaveTgl = autoSave;
            playB.pplay = stopB.pplay = playB.gameObject;
            playB.sstop = stopB.sstop = stopB.gameObject;
            // Both tabs get the same references: Vrsk is the frames tab for each, and icono and
            // iconoB are the clipart and frames tab images.
            foreach (var tab in new[] { framesTab, clipTab })
            {
                tab.Vrsk = framesTab.gameObject;
                tab.LoadingSplash = clipSplash;
                tab.AddFrameBtn = addFrame.gameObject;
                tab.playBtn = playB.gameObject;
                tab.stopBtn = stopB.gameObject;
                tab.mtrig = switcher.gameObject;
                tab.bgdd = bg.gameObject;
                tab.cam = cam;
                tab.kadrovka = framesPanel;
                tab.zapisa = drafts;
                tab.clipartscroll = clipScroll;
                tab.saveFrameB = save.gameObject;
                tab.saveClipartB = share.gameObject;
                tab.icono = clipTab.GetComponent<Image>();
                tab.iconoB = framesTab.GetComponent<Image>();
                tab.AutoSaveTgl = autoSave;
            }
            browse.LoadingSplash = clipSplash;
            browse.AddFrameBtn = addFrame.gameObject;
            browse.playBtn = playB.gameObject;
            browse.stopBtn = stopB.gameObject;
            browse.sharedClipScr = dialog;
            browse.PixVectTrig = switcher.gameObject;
            browse.vcam = canvasQuad;
            browse.cam = cam;
            browse.kuda = clipContent;
            browse.scroll = clipScroll;
            browse.saveFrameB1 = save.gameObject;
            browse.saveClipartB1 = share.gameObject;
            browse.adress = Clipart + "search";
            browse.lvl = card.gameObject;
            browse.namo = search;
            browse.AutoSaveTgl = autoSave;
            // The browse button's icono is its own Image, and its iconoB is the clipart tab's
            // Image.
            browse.icono = browse.GetComponent<Image>();
            browse.iconoB = clipTab.GetComponent<Image>();
            // Publish gets the share alert, the "senda" string and the frames panel.
            publish.alertSplash = shareAlert;
            publish.bu = "senda";
            publish.kadrovka = framesPanel;
        }
    }
}
