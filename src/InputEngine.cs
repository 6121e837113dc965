/*
 * Each tick reads three input axes into one shared data object and passes it to every registered
 * component, skipping the whole tick while input is locked.
 */
using System;
using System.Collections.Generic;
using Framework.ES;
using Framework.Tick;
using UnityEngine;

/// <summary>
/// Reads the movement and fire axes each frame and hands them to every input component, unless input is locked.
/// </summary>
internal sealed class InputEngine : IEngine, ITickable, IInputService
{
    readonly List<IInputComponent> _components = new List<IInputComponent>();
    readonly InputCharacterData _data = new InputCharacterData();
    bool _locked;

    public Type[] AcceptedComponents()
    {
        return new Type[] { typeof(IInputComponent) };
    }

    public void Add(IComponent component)
    {
        _components.Add((IInputComponent)component);
    }

    public void Remove(IComponent component)
    {
        _components.Remove((IInputComponent)component);
    }

    public void LockInput(bool locked)
    {
        _locked = locked;
    }

    public void Tick(float deltaTime)
    {
        // When locked, nothing is read or sent, so the data object keeps the values from the last
        // unlocked tick.
        if (_locked)
            return;
        _data[CharacterInputAxis.VERTICAL] = Input.GetAxis("Vertical");
        _data[CharacterInputAxis.HORIZONTAL] = Input.GetAxis("Horizontal");
        _data[CharacterInputAxis.FIRE] = Input.GetAxis("Fire1");
        // Iterating a copy lets a component add or remove components from its callback without
        // breaking the loop.
        foreach (IInputComponent component in _components.ToArray())
            component.HandleCharacterInput(_data);
    }
}
