/*
 * Builds a weapon object at a stored placement and sets how its rail gun handles misses. SetData
 * must run before Execute. Execute builds the object through the injected factory, finds the
 * RailGun among its children and applies the placement's SpawnMode. Only AllowMiss registers the
 * gun with ObjectRegistry.
 */
using System;
using Svelto.IoC;
using UnityEngine;

sealed class SpawnObjectCommand : Command, ICommand
{
	PlacementData placementData;

	IWeaponFactory factory;

	ObjectRegistry registry;

	[Inject]
	public IWeaponFactory Factory
	{
		private get
		{
			return factory;
		}
		set
		{
			factory = value;
		}
	}

	[Inject]
	public ObjectRegistry Registry
	{
		private get
		{
			return registry;
		}
		set
		{
			registry = value;
		}
	}

	public Command SetData<T>(T param)
	{
		// A param that isn't PlacementData leaves null here, so Execute then throws and the
		// exception is logged.
		placementData = (param as PlacementData);
		return this;
	}

	public void Execute()
	{
		// Any exception here, such as a missing RailGun, is logged and not rethrown.
		try
		{
			GameObject weaponObject = Factory.Build(placementData.position, placementData.typeId);
			if(IsMissing(weaponObject))
			{
				return;
			}
			RailGun railGun = weaponObject.GetComponentInChildren<RailGun>();
			ApplySpawnMode(railGun.GetController() as IRailWeapon, placementData.orientation);
		}
		catch(Exception exception)
		{
			Debug.LogException(exception);
		}
	}

	void ApplySpawnMode(IRailWeapon gunBase, SpawnTypes.SpawnMode missControl)
	{
		switch(missControl)
		{
		case SpawnTypes.SpawnMode.PreventMiss:
			gunBase.PreventMiss();
			return;
		case SpawnTypes.SpawnMode.AllowMiss:
			// The gun is registered before AllowMiss is called.
			Registry.Register(placementData.typeId, gunBase);
			gunBase.AllowMiss();
			return;
		case SpawnTypes.SpawnMode.InterruptMiss:
			gunBase.InterruptMiss();
			return;
		default:
			return;
		}
	}

	bool IsMissing(GameObject prefab)
	{
		return prefab == null;
	}
}
