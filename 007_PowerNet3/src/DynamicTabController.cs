/*
 * Shows or hides a named group of controls together: setting ExpandedState, or calling
 * ToggleState, copies the state to every registered control's Visible property, and controls added
 * later keep their own visibility until the state is set again.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace PowerNet3
{
    public class DynamicTabController
    {
        string _Identity;
        bool _ExpandedState;
        List<Control> GroupControls = new List<Control>(10); 

        public DynamicTabController(string Name)
        {   _Identity = Name;  }

       
        public void AddControl(Control GroupMember)
        {
            GroupControls.Add(GroupMember);
        }

        /// <summary>
        /// Only forgets the controls; their visibility stays as it was.
        /// </summary>
        public void Clear()
        {
            GroupControls.Clear();
        }

        public bool ExpandedState
        {
            get { return _ExpandedState; }
            set
            {
                _ExpandedState = value;
                SetControlVisibility();
            }
        }

        public void ToggleState()
        {
            ExpandedState = !ExpandedState;
        }

        private void SetControlVisibility()
        {
            foreach (var ctrl in GroupControls)
                ctrl.Visible = _ExpandedState;
        }
    }
}
