// Stand-in for the analytics helper GoogleAnalyticsHelper: LogEvent builds the collector request URL
// from the account and domain given to Settings and the event's values, URL-encoded. The collector's
// address is the setting ANALYTICS_URL (an environment variable), on this machine by default.
using System;

public class GoogleAnalyticsHelper
{
	public static readonly GoogleAnalyticsHelper Instance = new GoogleAnalyticsHelper();
	string account = "", domain = "";

	public void Settings(string accountId, string domainName)
	{
		account = accountId;
		domain = domainName;
	}

	public string LogEvent(string category, string action, string label, string opt_label, int value)
	{
		var collector = Environment.GetEnvironmentVariable("ANALYTICS_URL") ?? "http://127.0.0.1:8125/collect";
		string E(string s) => Uri.EscapeDataString(s ?? "");
		return $"{collector}?utmac={E(account)}&utmhn={E(domain)}&utmt=event&utme={E($"5({category}*{action}*{label})")}&utmdt={E(opt_label)}&utmv={value}";
	}
}
