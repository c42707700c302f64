//수정 불가
public class DeveloperPayload
{
    /// <summary>
    /// Defaults to null until assigned; the flags below default to false.
    /// </summary>
    public string developerPayloadKey;
    public bool is_free_trial;
    public bool has_introductory_price_trial;
    public bool is_updated;
}
