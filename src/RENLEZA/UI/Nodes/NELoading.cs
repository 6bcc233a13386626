/*
 * On activation subscribes to UILoading's finish callback, then shows or hides the loading screen
 * as set. When that finishes, it unsubscribes and, if nextNode is set, moves the menu there, so a
 * node chain can wait for the loading screen.
 */
namespace RENLEZA.UI.Nodes
{
    public class NELoading : NodeEvents
    {

        public Action action = Action.Show;
        public MenuNode nextNode;

        protected override void On_Active()
        {
            base.On_Active();
            UILoading.instance.AddOnFinished(OnShowLoadingFinished);
            switch (action)
            {
                case Action.Show:
                    UILoading.instance.Show();
                    break;
                case Action.Hide:
                    UILoading.instance.Hide();
                    break;
                default:
                    break;
            }
        }

        private void OnShowLoadingFinished()
        {
            // Unsubscribing first keeps later loading runs from moving the menu again.
            UILoading.instance.RemoveOnFinished(OnShowLoadingFinished);

            if (nextNode)
            {
                Menu.instance.MoveTo(nextNode);
            }
        }
        public enum Action
        {
            Show, Hide
        }

    }
}
