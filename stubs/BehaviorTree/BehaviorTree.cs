// Stand-in for the BehaviorTree library: a node with its parent, evaluate, tick and transition, and
// the terminal node that enters, executes and exits.
namespace BehaviorTree
{
    public enum BevRunningStatus
    {
        k_BRS_Executing = 0,
        k_BRS_Finish = 1
    }

    public abstract class BevNode
    {
        protected BevNode mo_ParentNode;

        public BevNode(BevNode _o_ParentNode)
        {
            mo_ParentNode = _o_ParentNode;
        }

        public bool Evaluate(object input) { return _DoEvaluate(input); }
        public void Transition(object input) { _DoTransition(input); }
        public BevRunningStatus Tick(object input, object output) { return _DoTick(input, output); }

        protected virtual bool _DoEvaluate(object input) { return true; }
        protected virtual void _DoTransition(object input) { }
        protected virtual BevRunningStatus _DoTick(object input, object output) { return BevRunningStatus.k_BRS_Finish; }
    }

    /// <summary>Enters on its first tick, executes on each tick, and exits when execute finishes
    /// or a transition interrupts it; the next tick enters again.</summary>
    public class BevNodeTerminal : BevNode
    {
        bool running;

        public BevNodeTerminal(BevNode _o_ParentNode) : base(_o_ParentNode) { }

        protected override void _DoTransition(object input)
        {
            if (!running) return;
            running = false;
            _DoExit(input, BevRunningStatus.k_BRS_Executing);
        }

        protected override BevRunningStatus _DoTick(object input, object output)
        {
            if (!running)
            {
                running = true;
                _DoEnter(input);
            }
            BevRunningStatus status = _DoExecute(input, output);
            if (status == BevRunningStatus.k_BRS_Finish)
            {
                running = false;
                _DoExit(input, status);
            }
            return status;
        }

        protected virtual void _DoEnter(object input) { }
        protected virtual BevRunningStatus _DoExecute(object input, object output) { return BevRunningStatus.k_BRS_Finish; }
        protected virtual void _DoExit(object input, BevRunningStatus _ui_ExitID) { }
    }
}
