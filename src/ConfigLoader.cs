using System;
using System.Xml.Serialization;
using BelnoVia.RapidDesign.Common;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

/// <summary>
/// Builds and checks job profiles from XML documents.
/// </summary>
internal sealed class ConfigLoader
{
	/// <summary>
	/// Unlicensed uses allowed before the trial gate refuses; AboutForm shows its refusal from this
	/// count on.
	/// </summary>
	public const int TrialUses = 25;

	/// <summary>
	/// A licence is valid when its document is signed with the product key and holds a profile.
	/// </summary>
	public static bool IsLicenseValid(XmlDocument xml)
	{
		return VerifySignature(xml) && ReadConfiguration(xml) != null;
	}

	/// <summary>
	/// The trial gate: true with a valid licence. Unlicensed, the reminder (AboutForm) refuses from
	/// the TrialUses-th counted use on, and before that is shown at most once a day.
	/// </summary>
	public static bool EnsureLicensed(BelnoVia.RapidDesign.RapidDesignPackage package)
	{
		if (IsLicenseValid(package.GetLicenseInfo().LicenseXml))
		{
			return true;
		}
		BelnoVia.RapidDesign.Configuration.RapidDesignHelpPage usage = package.GetUsageCounter();
		bool allowed = usage.NumberUseTotal < TrialUses;
		if (!allowed || usage.LastShowRemainderDate != DateTime.Today)
		{
			usage.LastShowRemainderDate = DateTime.Today;
			usage.SaveSettingsToStorage();
			using (AboutForm about = new AboutForm())
			{
				about.Count = usage.NumberUseTotal;
				about.ShowDialog();
			}
		}
		return allowed;
	}
	/// <summary>
	/// Returns null, not a partial profile, if any required node is missing or a number fails to
	/// parse. A missing node makes InnerText throw, which the catch turns into null.
	/// </summary>
	public static AppConfig ReadConfiguration(XmlDocument xml)
    {
        AppConfig profile = new AppConfig();
        profile.DBInfo = new StringPair();
        try
        {
            profile.JoBCode = xml.SelectSingleNode("/JobProfile/Code").InnerText;
            profile.JobName = xml.SelectSingleNode("/JobProfile/Name").InnerText;
            // The integer in CodeType is cast straight to ServerMode, so the XML must hold the
            // enum's numeric value, not its name.
            profile.CodeType = (ServerMode)int.Parse(xml.SelectSingleNode("/JobProfile/CodeType").InnerText);
            profile.DBInfo.SetSecond(xml.SelectSingleNode("/JobProfile/DB/Provider").InnerText);
            profile.DBInfo.SetFirst(xml.SelectSingleNode("/JobProfile/DB/ConnectionString").InnerText);
            // DelayedTime is optional. When it is absent, the default from AppConfig stays in
            // place.
            XmlNode optNode = xml.SelectSingleNode("/JobProfile/DelayedTime");
            if (optNode != null)
                profile.DelayedMillisecondTime = int.Parse(optNode.InnerText);
        }
        catch (Exception ex)
        {
            Trace.WriteLine("ReadProfileXml: " + ex.ToString());
            profile = null;
        }
        return profile;
    }

    /// <summary>
    /// Any exception, including a document with no Signature element, yields false.
    /// </summary>
    private static bool VerifySignature(XmlDocument xml)
    {
        bool isMatchSign = false;
        try
        {
            RSACryptoServiceProvider provider = new RSACryptoServiceProvider();
            provider.FromXmlString(StringDecoder.DecodeString(992488514));
            SignedXml sign = new SignedXml(xml);
            XmlNodeList node = xml.GetElementsByTagName("Signature");
            // Only the first element named Signature is checked.
            sign.LoadXml((XmlElement)node[0]);
            isMatchSign = sign.CheckSignature(provider);
        }
        catch (Exception ex)
        {
            Trace.WriteLine("ReadProfileXml: " + ex.ToString());
        }
        return isMatchSign;
    }
}
