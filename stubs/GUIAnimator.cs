// Stand-in for the GUI Animator asset (GUIAnimator): the move-out timing that src/ sets; nothing
// is drawn, so a move-out shows nothing.
namespace GUIAnimator
{
    public class GUIAnim : UnityEngine.MonoBehaviour
    {
        public Movement m_MoveOut = new Movement();

        public void MoveOut()
        {
        }
    }

    public class Movement
    {
        public float Time;
        public float Delay;
    }
}
