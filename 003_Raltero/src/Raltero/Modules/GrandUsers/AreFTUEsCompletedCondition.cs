/*
 * A condition that compares whether the user has completed every listed FTUE with an expected
 * value; the user is supplied by injection after construction.
 */
using System.Collections.Generic;
using Frame.Orchestration;
using Zenject;

namespace Raltero.Modules.GrandUsers
{
    public class AreFTUEsCompletedCondition : ICondition
    {
        private IGrandUser _user;
        private List<string> _FTUEids;
        private bool _expectedValue;

        [Inject]
        private void Init(IGrandUser user)
        {
            _user = user;
        }

        public AreFTUEsCompletedCondition(List<string> FTUEids, bool expectedValue = true)
        {
            _FTUEids = FTUEids;
            _expectedValue = expectedValue;
        }

        public bool isMet()
        {
            // With expectedValue false, the condition is met while at least one id is incomplete,
            // and also for an empty or null id list, since AreFTUEsCompleted returns false for
            // those.
            return _expectedValue == _user.AreFTUEsCompleted(_FTUEids);
        }
    }
}
