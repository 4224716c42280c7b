/*
 * Emails the two input fields' text to two fixed recipients when EnvoyerInfos is called, over
 * authenticated SMTP with SSL enabled. It logs success or the error message instead of throwing.
 */
using System.Net;
using System.Net.Mail;
using TMPro;
using UnityEngine;

public class TakeInfos : MonoBehaviour
{
    public TMP_InputField inputField1;
    public TMP_InputField inputField2;

    public string destinataire = "destinataire@mail.example";
    public string destinataire2 = "destinataire2@mail.example";
    public string smtpServeur = "smtp.gmail.com";
    public int smtpPort = 587;
    public string smtpUser = "destinataire@mail.example";
    // Not built into the game: read from the SMTP_PASSWORD environment variable, and never saved
    // with the scene.
    [System.NonSerialized] public string smtpPassword = System.Environment.GetEnvironmentVariable("SMTP_PASSWORD");

    public void EnvoyerInfos()
    {
        string nomPartie = inputField1.text;
        string pseudo = inputField2.text;

        using MailMessage mail = new MailMessage();
        mail.From = new MailAddress(smtpUser);
        mail.To.Add(destinataire);
        mail.To.Add(destinataire2);
        mail.Subject = "Joueur Wizard'Venture :" + pseudo;
        mail.Body = "Nom de la partie : " + nomPartie + "\nPseudo : " + pseudo + "\nWizard'Venture 2024-Tous droits réservés\n\nDeveloppé par Alice et Bruno";

        using SmtpClient smtp = new SmtpClient(smtpServeur);
        smtp.Port = smtpPort;
        // The sender address is also the login name, and the password is the environment value
        // read when the component was created.
        smtp.Credentials = new NetworkCredential(smtpUser, smtpPassword);
        smtp.EnableSsl = true;

        try
        {
            // Send is synchronous, so the method returns only after the attempt finishes.
            smtp.Send(mail);
            Debug.Log("Mail envoyé !");
        }
        catch (System.Exception ex)
        {
            Debug.LogError("Erreur envoi mail : " + ex.Message);
        }
    }
}
