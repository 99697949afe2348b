/*
 * Lets the player drag a store list up and down with the mouse and keeps a slider in step with it.
 * OnMouseDown records where the pointer and the list started. While the button is held, Update
 * moves the list by the pointer's vertical travel. After release, Update starts a coroutine that
 * creeps the list back whenever its top or bottom marker has passed the window's edge. Every frame
 * the slider is placed from the list's offset to its position at Start.
 */
using UnityEngine;
using System.Collections;

namespace Assets.STORE
{
    public class ScrollViewController : MonoBehaviour
    {
        /// <summary>
        /// Only OnMouseDown sets this and only OnMouseUp clears it; while it is true, Update
        /// follows the pointer and starts no alignment.
        /// </summary>
        public bool MouseDown = false;
        float _startMousePosition;
        float _startListPosition;
        public float ReturnSpeed = 1;
        public Transform ListTop;
        public Transform ListBottom;
        public Transform WindowsTop;
        public Transform WindowsBottom;
        public Transform ListBottomScrollHelper;
        public Transform Slider;
        float _sliderStartPosition;

        /// <summary>
        /// Captured in Start as the zero point for the slider offset; RestartPosition moves the
        /// list but leaves this unchanged.
        /// </summary>
        public Vector3 _startingPosition;


        void Start()
        {
            _startingPosition = transform.position;
            _sliderStartPosition = Slider.position.y;
        }

        void OnMouseDown()
        {
            // The pointer and list heights are saved together so the drag moves the list by the
            // pointer's difference and never jumps it to the pointer.
            _startMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
            _startListPosition = transform.position.y;
            MouseDown = true;
        }

        public void RestartPosition(Vector3 restartPosition)
        {
            transform.position = restartPosition;
        }

        void OnMouseUp()
        {
            MouseDown = false;
        }

        void Update()
        {
            UpdateSliderPosition();

            if (MouseDown)
            {
                var mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Example: a list at 2 with the pointer pressed at 1 and now at 1.5 gives a target
                // height of 2.5; x and z stay as they are.
                var targetPosition = new Vector3(transform.position.x, _startListPosition + (mousePosition.y - _startMousePosition), transform.position.z);
                transform.position = targetPosition;
            }
            else
            {
                
                // After release, a list pulled past the top or bottom edge is nudged back; this
                // check runs every frame while it is still out of bounds, and restarts the one
                // align coroutine.
                if (WindowsTop.position.y > ListTop.position.y)
                {
                    StopAllCoroutines();
                    StartCoroutine(AlignTopList());
                }

                else if (WindowsBottom.position.y < ListBottom.position.y)
                {
                    StopAllCoroutines();
                    StartCoroutine(AlignBottomList());
                }
            }
           
        }

        void UpdateSliderPosition()
        {
            // sliderHeight here measures the list from ListTop to ListBottomScrollHelper, and
            // ShownField measures the visible window; their ratio maps list travel to slider
            // travel.
            var sliderHeight = Mathf.Abs(ListBottomScrollHelper.position.y - ListTop.position.y);
            var ShownField = Mathf.Abs(WindowsBottom.position.y - WindowsTop.position.y);
            var stretchingRatio = ShownField / sliderHeight;
            
            var ListOffset = transform.position.y - _startingPosition.y;
            // Example: a window of 4 over a list of 16 gives a ratio of 0.25, so raising the list
            // by 8 lowers the slider by 2.
            var sliderOffset = stretchingRatio * ListOffset;

            Slider.position = new Vector3(Slider.position.x, (_sliderStartPosition - sliderOffset), Slider.position.z);

        }

        IEnumerator AlignTopList()
        {
            while (WindowsTop.position.y > ListTop.position.y)
            {
                // Moves up by ReturnSpeed units per second of frame time and checks again after
                // each short wait, until the top edges meet or pass.
                transform.position = new Vector3(transform.position.x, transform.position.y + Time.deltaTime * ReturnSpeed, transform.position.z);

                yield return new WaitForSeconds(0.01f);
            } 
        }

        IEnumerator AlignBottomList()
        {
            while (WindowsBottom.position.y < ListBottom.position.y)
            {
                // The same creep as above, but downward, until the bottom marker is no longer
                // above the window's bottom.
                transform.position = new Vector3(transform.position.x, transform.position.y - Time.deltaTime * ReturnSpeed, transform.position.z);

                yield return new WaitForSeconds(0.01f);
            } 
        }

        
    }
}
