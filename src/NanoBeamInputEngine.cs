using System;
using System.Collections.Generic;
using Framework.ES;
using Simulation;

/// <summary>
/// Fires the local player's nano beams from the fire input: a start when it is pressed, a hold each frame
/// while it stays pressed, and a stop when it is released.
/// </summary>
internal sealed class NanoBeamInputEngine : IEngine, IInputComponent, IComponent
{
    readonly List<NanoBeam> _beams = new List<NanoBeam>();

    public Type[] AcceptedComponents()
    {
        return new Type[] { typeof(NanoBeam) };
    }

    public void Add(IComponent component)
    {
        _beams.Add((NanoBeam)component);
    }

    public void Remove(IComponent component)
    {
        _beams.Remove((NanoBeam)component);
    }

    public void HandleCharacterInput(InputCharacterData data)
    {
        bool firing = data[CharacterInputAxis.FIRE] > 0f;
        foreach (NanoBeam beam in _beams.ToArray())
        {
            NanoBeamController controller = (NanoBeamController)beam.GetController();
            if (!controller.isActivated || !controller.isLocalMachine)
                continue;
            if (firing)
                controller.FireBeam(!controller.IsHoldActive(), false, controller.weaponStats.AutoAim);
            else if (controller.IsHoldActive())
                controller.FireBeam(false, true, controller.weaponStats.AutoAim);
        }
    }
}
