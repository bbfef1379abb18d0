using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The app's five scenes, built in code with only the objects, components, inspector values
    /// and bindings that their scripts use.
    /// </summary>
    static partial class Scenes
    {
        public static void Build(string scene)
        {
            switch (scene)
            {
                case "Start": Consent(); break;
                case "load": Gallery(); break;
                case "SampleScene": Editor(); break;
                case "senda": Publish(); break;
                case "sheet": Export(); break;
                default: throw new ArgumentException("no scene " + scene);
            }
        }

        /// <summary>Start: the consent gate.</summary>
        static void Consent()
        {
            var canvas = Make.Canvas();
            var gate = Make.Obj("Consent");
            var privacy = Make.Ui("PrivacyPanel", canvas, active: false);
            gate.With<consentnot>(c => c.privacypol = privacy);
            var refuse = gate.With<donotconsent>();
            Make.Translated("PrivacyText", privacy, "Please agree to the privacy policy to go on.", "Пожалуйста, примите политику конфиденциальности.",
                "Bitte stimmen Sie der Datenschutzerklärung zu.", "Acepte la política de privacidad para continuar.",
                "Veuillez accepter la politique de confidentialité.", "Aceite a política de privacidade para continuar.", "プライバシーポリシーに同意してください。");
            var agree = Make.Obj("Agree").With<consent>(c => c.privacypol = privacy);
            Make.Button("AgreeButton", privacy, agree.gege);
            Make.Button("DisagreeButton", privacy, refuse.doNotConsent);
        }
    }
}
