// The game's own one-finger swipe reader: turns Input touches (or the mouse) into begin, move and end events.
using System;
using UnityEngine;

namespace TORVILOR
{
    /// <summary>
    /// Reads one finger each time Update is called (P001 calls it every frame while the filter tab
    /// is open) and reports its screen position: onSingleTouchBegin when it goes down,
    /// onSingleMoving while it moves, onSingleTouchEnd when it lifts. With two or more fingers
    /// down nothing is reported. Without touches the left mouse button stands in for the finger.
    /// </summary>
    public class SliderFilterChange
    {
        public Action<Vector2> onSingleTouchBegin;
        public Action<Vector2> onSingleMoving;
        public Action<Vector2> onSingleTouchEnd;

        private bool mIsTouching;
        private Vector2 mLastPosition;

        public void Update()
        {
            if (Input.touchCount > 0)
            {
                if (Input.touchCount != 1)
                {
                    return;
                }
                Touch touch = Input.GetTouch(0);
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        Begin(touch.position);
                        break;
                    case TouchPhase.Moved:
                        Move(touch.position);
                        break;
                    case TouchPhase.Ended:
                    case TouchPhase.Canceled:
                        End(touch.position);
                        break;
                }
                return;
            }

            Vector2 mouse = Input.mousePosition;
            if (Input.GetMouseButtonDown(0))
            {
                Begin(mouse);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                End(mouse);
            }
            else if (Input.GetMouseButton(0) && mouse != mLastPosition)
            {
                Move(mouse);
            }
        }

        private void Begin(Vector2 position)
        {
            mIsTouching = true;
            mLastPosition = position;
            if (onSingleTouchBegin != null)
            {
                onSingleTouchBegin(position);
            }
        }

        private void Move(Vector2 position)
        {
            if (!mIsTouching)
            {
                return;
            }
            mLastPosition = position;
            if (onSingleMoving != null)
            {
                onSingleMoving(position);
            }
        }

        private void End(Vector2 position)
        {
            if (!mIsTouching)
            {
                return;
            }
            mIsTouching = false;
            mLastPosition = position;
            if (onSingleTouchEnd != null)
            {
                onSingleTouchEnd(position);
            }
        }
    }
}
