using UnityEngine;

/// <summary>
/// The shampoo bottle of the water-jug puzzle; it holds 900.
/// </summary>
public class ShampooScript : MonoBehaviour
{
    public static ShampooScript Instance;
    public const int Capacity = 900;
    public int CurrentAmount;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Pours the can into the bottle until the bottle is full or the can empty.
    /// </summary>
    public void Fill()
    {
        int amount = Mathf.Min(Capacity - CurrentAmount, CanScript.Instance.CurrentAmount);
        CurrentAmount += amount;
        CanScript.Instance.CurrentAmount -= amount;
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
