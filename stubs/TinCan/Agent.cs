// Stands in for TinCan's TinCan.Agent: the statement's actor.
namespace TinCan
{
    public class Agent
    {
        public string name;
        public string mbox;
    }
}
