/// <summary>
/// The garage's state: shown or hidden, and its slot purchase.
/// </summary>
internal sealed class GarageService
{
    bool _visible;
    bool _purchasing;
    bool _slotsLocked;

    /// <summary>Shows the garage.</summary>
    public ScreenResult Show()
    {
        _visible = true;
        return ScreenResult.Success;
    }

    /// <summary>Hides the garage; true if it was shown.</summary>
    public bool Hide()
    {
        bool wasVisible = _visible;
        _visible = false;
        return wasVisible;
    }

    /// <summary>Whether the garage is shown.</summary>
    public bool IsVisible()
    {
        return _visible;
    }

    /// <summary>Whether a slot can be bought: slots are bought in the shown garage, while they are not locked.</summary>
    public bool CanBuySlot()
    {
        return _visible && !_slotsLocked;
    }

    /// <summary>Whether a slot purchase is under way.</summary>
    public bool IsPurchasing()
    {
        return _purchasing;
    }

    /// <summary>Sets whether a slot purchase is under way.</summary>
    public void SetPurchasing(bool purchasing)
    {
        _purchasing = purchasing;
    }

    /// <summary>Locks the garage's slots while a bought slot is on its way.</summary>
    public void LockSlots()
    {
        _slotsLocked = true;
    }

    /// <summary>Unlocks the garage's slots once the slot is bought.</summary>
    public void UnlockSlots()
    {
        _slotsLocked = false;
    }

    /// <summary>Adds a bought slot to the garage's slot data.</summary>
    public void AddSlot(GarageSlotDependency slot)
    {
        GarageSlotData data = new GarageSlotData();
        data.name = slot.name;
        data.robotTier = slot.robotTier;
        data.numberCubes = slot.numberCubes;
        data.roboclass = slot.roboClass;
        GarageState.slotData[slot.index] = data;
    }
}
