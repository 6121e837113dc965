/*
 * Turns a missed shot into a FireMissEvent and sends it through the injected EventSender as a
 * FireMiss network event. The constructor only stores the shot data. Dispatcher must be injected
 * before Execute runs.
 */
using Framework.ES;
using UnityEngine;
using Svelto.IoC;

sealed class FireMissCommand : Command
{
	Vector3 aimPoint;

	bool isWeaponOverheated;

	ShotSource weaponCube;

	int target;

	bool hitTargetInflicted;

	EventSender eventSender;

	CubeRegistry teamRegistry;

	[Inject]
	public EventSender Dispatcher
	{
		private get
		{
			return eventSender;
		}
		set
		{
			eventSender = value;
		}
	}

	[Inject]
	public CubeRegistry TeamRegistry
	{
		private get
		{
			return teamRegistry;
		}
		set
		{
			teamRegistry = value;
		}
	}

	public FireMissCommand(Vector3 aimPoint, bool isWeaponOverheated, ShotSource weaponCube, int target, bool hitTargetInflicted)
	{
		this.isWeaponOverheated = isWeaponOverheated;
		this.aimPoint = aimPoint;
		this.weaponCube = weaponCube;
		this.target = target;
		this.hitTargetInflicted = hitTargetInflicted;
	}

	public void Execute()
	{
		// The weapon cube's grid position and the timestamp are read here, when Execute runs, not
		// when the command was built.
		FireMissEvent data = new FireMissEvent(target, weaponCube.GetCubeGridPosition(), aimPoint, isWeaponOverheated, hitTargetInflicted, ShotFactory.GetCurrentTime());
		Dispatcher.SendEvent(NetworkEvents.NetworkEvent.FireMiss, data);
	}
}
