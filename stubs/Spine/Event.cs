// Stand-in for the Spine runtime (spine-csharp): bare type named by src/Spine/Timeline.cs.
namespace Spine {
	public class Event {
	}
}
