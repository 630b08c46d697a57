/*
 * Enumerations used by the AdColony ad code: user metadata (education, gender, marital status), ad
 * orientation, zone kind, in-app purchase engagement, and publisher-services notification and
 * status values. Each member carries an explicit integer, so reordering members does not change
 * any value.
 */
using System;

namespace AdColony
{
    public enum AdMetadataEducationLevelType
    {
        Unknown = 0,
        GradeSchool = 1,
        SomeHighSchool = 2,
        HighSchool = 3,
        SomeCollege = 4,
        AssociateDegree = 5,
        BachelorDegree = 6,
        GraduateDegree = 7
    }

    public enum AdMetadataGenderType
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }

    public enum AdMetadataMaritalStatusType
    {
        Unknown = 0,
        Single = 1,
        Married = 2
    }

    public enum AdOrientationType
    {
        AdColonyOrientationPortrait = 0,
        AdColonyOrientationLandscape = 1,
        AdColonyOrientationAll = 2
    }

    public enum AdZoneType
    {
        AdColonyZoneTypeInterstitial = 0,
        AdColonyZoneTypeBanner = 1,
        AdColonyZoneTypeNative = 2
    }

    public enum AdsIAPEngagementType
    {
        AdColonyIAPEngagementEndCard = 0,
        AdColonyIAPEngagementOverlay = 1
    }

    /// <summary>
    /// Flags enum: None is 0, and Toast and Modal are separate bits, so both together give 3.
    /// </summary>
    [Flags]
    public enum PubServicesNotificationType
    {
        None = 0,
        Toast = 1,
        Modal = 2
    }

    /// <summary>
    /// Each member is a distinct power of two, so Badge | Alert is 5 and all three together are 7.
    /// None (0) means no bit is set.
    /// </summary>
    [Flags]
    public enum PubServicesPushNotificationType
    {
        None = 0,
        Badge = 1,
        Sound = 2,
        Alert = 4
    }

    public enum PubServicesStatusType
    {
        Unknown = 0,
        Unavailable = 1,
        Connecting = 2,
        Available = 3,
        Invisible = 4,
        Maintenance = 5,
        Disabled = 6,
        Banned = 7
    }
}
