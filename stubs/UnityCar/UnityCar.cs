// Stand-in for the UnityCar vehicle physics: the axles, wheels and centre of mass the game sets; no driving simulation.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Wheel : MonoBehaviour {
}

[Serializable]
public class Axle {
	public Wheel leftWheel;
	public Wheel rightWheel;
}

public class Axles : MonoBehaviour {
	public Axle frontAxle = new Axle();
	public Axle rearAxle = new Axle();
	public Axle[] otherAxles = new Axle[0];
	public Wheel[] allWheels = new Wheel[0];

	// Gathers the wheels now on the axles.
	public void SetWheels() {
		List<Wheel> wheels = new List<Wheel>();
		List<Axle> axles = new List<Axle> { frontAxle, rearAxle };
		axles.AddRange(otherAxles);
		foreach (Axle a in axles) {
			if (a == null)
				continue;
			if (a.leftWheel != null)
				wheels.Add(a.leftWheel);
			if (a.rightWheel != null)
				wheels.Add(a.rightWheel);
		}
		allWheels = wheels.ToArray();
	}
}

public class CarDynamics : MonoBehaviour {
	public Transform centerOfMass;
}
