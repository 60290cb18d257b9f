using System;
using System.Net;
using System.Net.Mail;

/// <summary>
/// Holds one set of mail settings for the whole process in static fields, so calls from different
/// threads share and overwrite them.
/// </summary>
static class MailSender
{
    private static string senderAddress;
    private static string senderName;
    private static string smtpHost;
    private static string userName;
    private static string password;
    private static string tag;
    private static string recipients;

    private const string ParamComplete = "ParamComplete";

    private static string SenderAddress
    {
        get
        {
            return MailSender.senderAddress;
        }
        set
        {
            MailSender.senderAddress = value;
        }
    }

    private static string SenderName
    {
        get
        {
            return MailSender.senderName;
        }
        set
        {
            MailSender.senderName = value;
        }
    }

    private static string SmtpHost
    {
        get
        {
            return MailSender.smtpHost;
        }
        set
        {
            MailSender.smtpHost = value;
        }
    }

    private static string UserName
    {
        get
        {
            return MailSender.userName;
        }
        set
        {
            MailSender.userName = value;
        }
    }

    private static string Password
    {
        get
        {
            return MailSender.password;
        }
        set
        {
            MailSender.password = value;
        }
    }

    private static string Tag
    {
        get
        {
            return MailSender.tag;
        }
        set
        {
            MailSender.tag = value;
        }
    }

    private static string Recipients
    {
        get
        {
            return MailSender.recipients;
        }
        set
        {
            MailSender.recipients = value;
        }
    }

    public static void Configure(string fromAddress, string fromName, string host, string user, string pass)
    {
        MailSender.SenderAddress = fromAddress;
        MailSender.SenderName = fromName;
        MailSender.SmtpHost = host;
        MailSender.UserName = user;
        MailSender.Password = pass;
        // Only the tag kept from Configure survives SendMail; every other field set here is
        // reloaded when SendMail runs.
        MailSender.Tag = StringVault.GetString(91546);
    }

    /// <summary>
    /// Returns true only when Send completes. Any exception, such as a malformed address, an
    /// unreachable host or a missing attachment file, is caught and reported as false.
    /// </summary>
    public static bool SendMail(string subject, string body, string attachmentPath)
    {
        MailMessage mailMessage = default(MailMessage);

        string[] recipients = default(string[]);

        int i = default(int);

        SmtpClient smtpClient = default(SmtpClient);

        NetworkCredential networkCredential = default(NetworkCredential);

        // These assignments run on every call, so the stored values, not those passed to
        // Configure, decide the sender, server and recipients.
        MailSender.SenderName = StringVault.GetString(91570);
        MailSender.UserName = StringVault.GetString(91592);
        mailMessage = new MailMessage();
        MailSender.SmtpHost = StringVault.GetString(91611);
        MailSender.Password = StringVault.GetString(91560);
        MailSender.SenderAddress = StringVault.GetString(91624);
        MailSender.Recipients = StringVault.GetString(91646);
        try
        {
            mailMessage.From = new MailAddress(MailSender.SenderAddress, MailSender.SenderName);
            string text = MailSender.Recipients;
            // The recipient list is one string cut on this single separator character. Each piece
            // goes to To.Add as it is.
            char[] separator = new char[1] { (char)IntConstants.GetValue(43) };
            recipients = text.Split(separator);
            for (i = 0; i < recipients.Length; i++)
            {
                string recipient = recipients[i];
                mailMessage.To.Add(recipient);
            }

            mailMessage.Subject = subject;
            mailMessage.Body = body;
            // The body is sent as HTML, so any markup in the text is rendered rather than shown.
            mailMessage.IsBodyHtml = true;
            // A null or empty path means no attachment is added.
            if (attachmentPath != null && attachmentPath != "")
            {
                mailMessage.Attachments.Add(new Attachment(attachmentPath));
            }

            smtpClient = new SmtpClient(MailSender.SmtpHost, IntConstants.GetValue(1176));
            // An empty user name leaves Credentials unset.
            if (MailSender.UserName.Length > 0)
            {
                networkCredential = new NetworkCredential(MailSender.UserName, MailSender.Password);
                smtpClient.Credentials = networkCredential;
            }

            smtpClient.UseDefaultCredentials = false;
            smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
            // The server must accept an SSL/TLS connection, or Send throws and the method returns
            // false.
            smtpClient.EnableSsl = true;
            smtpClient.Send(mailMessage);
            mailMessage.Dispose();
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
