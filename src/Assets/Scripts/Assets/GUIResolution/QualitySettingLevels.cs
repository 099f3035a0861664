/// <summary>
/// Quality description based on the value for the Quality Settings component 'Quality Level'
/// </summary>
public enum QualitySettingLevels
{
    LOW = 1, MEDIUM = 3, HIGH = 6
}
