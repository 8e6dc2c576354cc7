using UnityEngine;

/// <summary>
/// The can of the water-jug puzzle; it holds 500.
/// </summary>
public class CanScript : MonoBehaviour
{
    public static CanScript Instance;
    public const int Capacity = 500;
    public int CurrentAmount;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Pours the bottle into the can until the can is full or the bottle empty.
    /// </summary>
    public void Fill()
    {
        int amount = Mathf.Min(Capacity - CurrentAmount, ShampooScript.Instance.CurrentAmount);
        CurrentAmount += amount;
        ShampooScript.Instance.CurrentAmount -= amount;
    }

    public void FillToFull()
    {
        CurrentAmount = Capacity;
    }

    public void Pour()
    {
        CurrentAmount = 0;
    }
}
