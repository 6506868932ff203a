using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class Scratch : Harness
{
	readonly ITestOutputHelper o;
	public Scratch(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void explore()
	{
		arena();
		GameObject p = AssembleCenter.player, e = AssembleCenter.enemy;
		CarFightData pf = p.GetComponent<CarFightData>(), ef = e.GetComponent<CarFightData>();
		for (int i = 0; i < 40; i++)
		{
			if (i == 10) run("joystick 0 1");
			if (i == 25) run("joystick off");
			frames(25);
			o.WriteLine(Time.time + " " + BattleControlCenter.myGameState + " p=" + p.transform.position + " v=" + p.rigidbody.velocity + " st=" + MyCarControler.carState + " php=" + pf.hp + " e=" + e.transform.position + " ehp=" + ef.hp + " cam=" + Camera.main.transform.position + " eul=" + p.transform.eulerAngles);
		}
	}
}
