using System.Collections;
using UnityEngine;

/// <summary>
/// Builds a field table for a new-user analytics event and queues it. Fields with no value are left
/// out, and nothing is queued if no field is set.
/// </summary>
public class GA_User {

    public enum Gender
    {
        Unknown = 0,
        Male,
        Female
    }

    /// <summary>
    /// Tells Game Analytics about a new user.
    /// Use if/when you the player's age, gender, or friend count.
    /// This function is ideal when you have access to the player's age, gender, or friend count (e.g. through OAuth)
    /// Use the other forms of NewUser() if you do not have access to this information.
    /// NOTE: All fields are optional and can be omitted.  Values must not be omitted, so use the default value: 0.
    /// </summary>
    public void NewUser(Gender gender, int? birth_year, int? friend_count)
    {
        // All device, install-attribution and Facebook fields are passed as null, so only gender,
        // birth year and friend count can be sent.
        this.CreateNewUser(gender, birth_year, friend_count, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
    }

    /// <summary>
    /// Tells Game Analytics about a new user.
    /// Use if/when you the player's age, gender, or friend count.
    /// This function is ideal when you have access to the player's age, gender, or friend count (e.g. through OAuth)
    /// Use the other forms of NewUser() if you do not have access to this information.
    /// NOTE: All fields are optional and can be omitted.  Values must not be omitted, so use the default value: 0.
    /// </summary>
    public void NewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string android_adID)
    {
        // The install-attribution and Facebook fields are passed as null and so are never sent
        // from this overload.
        this.CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, null, null, null, null, null, null, null, android_adID);
    }
    /// <summary>
    /// Tells Game Analytics about a new user.
    /// Use if/when you the player's age, gender, or friend count.
    /// This function is ideal when you have access to the player's age, gender, or friend count (e.g. through OAuth)
    /// Use the other forms of NewUser() if you do not have access to this information.
    /// NOTE: All fields are optional and can be omitted.  Values must not be omitted, so use the default value: 0.
    /// </summary>
    public void NewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID)
    {
        this.CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, installPublisher, installSite, installCampaign, installAdgroup, installAd, installKeyword, facebookID, android_adID);
    }

    /// <summary>
    /// Each key comes from GA_ServerFieldTypes.Fields and is added at most once. A null string or
    /// an int without a value leaves its key out of the table.
    /// </summary>
    private void CreateNewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID)
    {
        Hashtable fields = new Hashtable();

        // Unknown adds no gender key. The gender is stored as the char 'M' or 'F', not as a
        // string.
        if (gender == Gender.Male)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'M');
        }
        else if (gender == Gender.Female)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'F');
        }

        if ((birth_year.HasValue) && (birth_year.Value != 0))
        { // this condition prevents uploading of 0, which is the default value when field data is missing
            // The year is sent as text, for example 1990 becomes "1990".
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Birth_year], birth_year.ToString());
        }

        // Unlike birth year, a friend count of 0 is still sent. Only a missing value is skipped.
        if (friend_count.HasValue)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Friend_Count], friend_count.ToString());
        }

        // Only null is skipped, so an empty string is still sent as a value.
        if (ios_id != null)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Ios_id], ios_id);
        }

        if (android_id != null)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Android_id], android_id);
        }

        if (platform != null)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Platform], platform);
        }

        if (device != null)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Device], device);
        }

        if (os != null)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Os], os);
        }

        if (osVersion != null)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.OsVersion], osVersion);
        }

        if (sdk != null)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Sdk], sdk);
        }

        if (installPublisher != null)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallPublisher], installPublisher);
        }

        if (installSite != null)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallSite], installSite);
        }

        if (installCampaign != null)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallCampaign], installCampaign);
        }

        if (installAdgroup != null)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAdgroup], installAdgroup);
        }

        if (installAd != null)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAd], installAd);
        }

        if (installKeyword != null)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallKeyword], installKeyword);
        }

        if (facebookID != null)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.FacebookID], facebookID);
        }

        if (android_adID != null)
        {
            fields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.AndroidAdID], android_adID);
        }

        // This happens only when the gender is Unknown and every other field is null, or the birth
        // year is 0.
        if (fields.Count == 0)
        {
            GA.LogWarning("GA: No data to send with NewUser event; event will not be added to queue");
            return;
        }

        GA_Queue.AddItem(fields, GA_Submit.CategoryType.GA_User, false);
    }
}
