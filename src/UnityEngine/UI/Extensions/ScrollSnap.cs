/*
 * Snaps a horizontal ScrollRect to whole pages, one per child of its content. Start records the
 * content position of each page by stepping horizontalNormalizedPosition, and later moves ease
 * toward these stored positions. Update runs the easing and keeps the pagination toggles and
 * next/previous buttons in sync. A drag ends either in a fast swipe, which moves one page, or in a
 * snap to the nearest recorded page. The current page is worked out from the content's left offset
 * relative to its width.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;


namespace UnityEngine.UI.Extensions
{
	[RequireComponent(typeof(ScrollRect))]
	[AddComponentMenu("UI/Extensions/Horizontal Scroll Snap")]
	public class ScrollSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
	{
		private Transform _screensContainer;

		private int _screens = 1;

		/// <summary>
		/// Counted from 1; Start subtracts one before placing the content.
		/// </summary>
		private int _startingScreen = 1;

		private bool _fastSwipeTimer = false;

		/// <summary>
		/// _fastSwipeCounter counts Update frames during a drag; a release within _fastSwipeTarget
		/// frames may count as a fast swipe.
		/// </summary>
		private int _fastSwipeCounter = 0;
		private int _fastSwipeTarget = 30;

		/// <summary>
		/// Content localPosition for each page, in page order, filled in Start.
		/// </summary>
		private List<Vector3> _positions;

		private ScrollRect _scroll_rect;

		private Vector3 _lerp_target;

		private bool _lerp;

		/// <summary>
		/// Content width taken from offsetMax.x; CurrentScreen divides by it.
		/// </summary>
		private int _containerSize;

		public float speedElastic = 7.5f;

		[Tooltip("The gameobject that contains toggles which suggest pagination. (optional)")]
		public GameObject Pagination;

		[Tooltip("Button to go to the next page. (optional)")]
		public GameObject NextButton;

		[Tooltip("Button to go to the previous page. (optional)")]
		public GameObject PrevButton;

        private Vector3 _startPosition;
		private int _currentScreen;

		public bool UseFastSwipe = true;
		public int FastSwipeThreshold = 100;
		bool fastSwipe = false;
		/// <summary>
		/// Lets OnDrag run the begin-drag setup once per gesture; OnEndDrag sets it again.
		/// </summary>
		private bool _startDrag = true;

		private void Start()
		{

			_scroll_rect = gameObject.GetComponent<ScrollRect>();

			_screensContainer = _scroll_rect.content;

			_screens  = _screensContainer.childCount;

			_lerp = false;

			_positions = new List<Vector3>();

			if (_screens > 0)
			{
				for (int i = 0; i < _screens; i++)
				{
					// Example with 3 pages: normalized positions 0, 0.5 and 1. Setting the
					// position moves the content at once, so its localPosition can be read back as
					// that page's target.
					_scroll_rect.horizontalNormalizedPosition = i * (1 / ((float)_screens - 1));
					_positions.Add(_screensContainer.localPosition); 
				}
			}

			_scroll_rect.horizontalNormalizedPosition = (_startingScreen-1) * (1 / ((float)_screens - 1));

			_containerSize = (int) _screensContainer.gameObject.GetComponent<RectTransform> ().offsetMax.x;

			if (Pagination) {

				for (int i = 0; i < Pagination.transform.childCount; i++) {
					int screenIndex = i;
					// Copying i into screenIndex gives each closure its own page number; a
					// for-loop variable captured directly would be shared, and every button would
					// get its final value.
					Pagination.transform.GetChild (i).GetComponent<BaseUIButtonScript>().onClickAction = (gObject) => {goToScreen(screenIndex);};
				}
			}

			ChangeBulletsInfo(CurrentScreen());

			if (NextButton) {
				NextButton.GetComponent<Button>().onClick.AddListener(NextScreen);
			}

			if (PrevButton) {
				PrevButton.GetComponent<Button>().onClick.AddListener(PreviousScreen);
			}

		}

		void Update()
		{

			if(_lerp){

				// Lerping by speedElastic times deltaTime gives an ease-out; at 7.5 and 60 fps
				// each frame covers about 12.5% of the remaining distance.
				_screensContainer.localPosition =           Vector3.Lerp(_screensContainer.localPosition, _lerp_target, speedElastic * Time.deltaTime);

				// Easing stops within 0.005 units; a drag also stops it through OnDrag.
				if( Vector3.Distance(_screensContainer.localPosition, _lerp_target) < 0.005f)
					_lerp = false;

				// Within 10 units of the target, the indicators are updated from the actual
				// position.
				if(Vector3.Distance(_screensContainer.localPosition, _lerp_target) < 10)
				{
					ChangeBulletsInfo(CurrentScreen());
				}
			}

			if (_fastSwipeTimer) { _fastSwipeCounter++; }

			// update pagination if need
			if (Pagination && _screensContainer.GetComponent<UIDynamicTable>() != null && Pagination.GetComponent<UIDynamicTable>() != null 
				&& Pagination.GetComponent<UIDynamicTable>().number != _screensContainer.GetComponent<UIDynamicTable>().number)
			{
				Pagination.GetComponent<UIDynamicTable>().number = _screensContainer.GetComponent<UIDynamicTable>().number;

				Pagination.GetComponent<UIDynamicTable>().refresh();

				ChangeBulletsInfo(CurrentScreen());

				for (int i = 0; i < Pagination.transform.childCount; i++) {
					int screenIndex = i;
					Pagination.transform.GetChild (i).GetComponent<BaseUIButtonScript>().onClickAction = (gObject) => {goToScreen(screenIndex);};
				}
			}
		}

		public void goToScreen(int index)
		{
			// A request for the current page is ignored; other indexes are clamped to
			// 0.._screens-1 before the lookup.
			if(index != CurrentScreen())
			{
				index = Mathf.Clamp(index, 0, _screens - 1);

                _lerp = true;
                _lerp_target = _positions[index];

				ChangeBulletsInfo(index);
			}
		}

		public void NextScreen()
		{
			// NextScreen and PreviousScreen read the page from the live position, while the
			// Command variants below use _currentScreen captured at drag start.
			if (CurrentScreen() < _screens - 1) {
				_lerp = true;
				_lerp_target = _positions [CurrentScreen () + 1];

				ChangeBulletsInfo (CurrentScreen () + 1);
			}
		}

		public void PreviousScreen()
		{
			if (CurrentScreen() > 0) {
				_lerp = true;
				_lerp_target = _positions [CurrentScreen () - 1];

				ChangeBulletsInfo (CurrentScreen () - 1);
			}
		}

		private void NextScreenCommand()
		{
			// Uses the page captured in OnBeginDrag, because by release the content has moved and
			// CurrentScreen may already report the neighbouring page.
			if (_currentScreen < _screens - 1) {
				_lerp = true;
				_lerp_target = _positions [_currentScreen + 1];

				ChangeBulletsInfo (_currentScreen + 1);
			}
		}

		private void PrevScreenCommand()
		{
			if (_currentScreen > 0) {
				_lerp = true;
				_lerp_target = _positions [_currentScreen - 1];

				ChangeBulletsInfo (_currentScreen - 1);
			}
		}

        private Vector3 FindClosestFrom(Vector3 start)
        {
            // A linear scan over the recorded page positions; with none recorded it returns
            // Vector3.zero.
            Vector3 closest = Vector3.zero;
            float distance = Mathf.Infinity;
            
            foreach (Vector3 position in _positions)
            {
                if (Vector3.Distance(start, position) < distance)
                {
                    distance = Vector3.Distance(start, position);
                    closest = position;
                }
            }

            return closest;
        }

		public int CurrentScreen()
		{
			// Example: content width 2000 with 4 pages and offsetMin.x -1000 gives absPoz 1000,
			// calc 2, page 2.
			float absPoz = Math.Abs(_screensContainer.gameObject.GetComponent<RectTransform>().offsetMin.x);

            // Clamping to 1..width-1 keeps the result inside 0.._screens-1: a full offset of 2000
            // becomes 1999, calc 3.998, page 3.
            absPoz = Mathf.Clamp(absPoz, 1, _containerSize-1);

			float calc = (absPoz / _containerSize) * _screens;

			return (int)calc;
		}

		private void ChangeBulletsInfo(int currentScreen)
		{
			if (Pagination) {
				for (int i = 0; i < Pagination.transform.childCount; i++) {
					Pagination.transform.GetChild (i).GetComponent<Toggle> ().isOn = currentScreen == i;
				}
			}

			if (NextButton) {
				// Next is disabled on the last page and Previous on the first.
				NextButton.GetComponent<Button>().interactable = !(currentScreen == _screens - 1);
			}

			if (PrevButton) {
				PrevButton.GetComponent<Button>().interactable = !(currentScreen == 0);
			}
		}

		/// <summary>
		/// Lays the children side by side one screen width apart, sizes each to this object's
		/// sizeDelta, and sets the content's offsetMax.x to the last child's x; for example, 3
		/// children at width 1080 sit at 0, 1080 and 2160.
		/// </summary>
		private void DistributePages()
		{
			int offset = 0;
			int nScreenWidth = Screen.width;
			int posX = 0;
			for (int i = 0; i < _screensContainer.transform.childCount; i++)
			{ 
				RectTransform child = _screensContainer.transform.GetChild(i).gameObject.GetComponent<RectTransform>();
				posX = offset + i * nScreenWidth;
				child.anchoredPosition =  new Vector2(posX, 0f);
				child.sizeDelta = new Vector2(gameObject.GetComponent<RectTransform>().sizeDelta.x,gameObject.GetComponent<RectTransform>().sizeDelta.y);
			}

			// set max offset
			int maxOffset = posX + (offset * -1);
			_screensContainer.GetComponent<RectTransform>().offsetMax = new Vector2(maxOffset, 0f);
		}

        public void OnBeginDrag(PointerEventData eventData)
        {
            // The start position and the frame counter feed the fast-swipe test in OnEndDrag.
            _startPosition = _screensContainer.localPosition;

			_fastSwipeCounter = 0;
			_fastSwipeTimer = true;

			_currentScreen = CurrentScreen ();
        }

        public void OnEndDrag (PointerEventData eventData)
       {
            _startDrag = true;

			if(_scroll_rect.horizontal)
			{
				if( UseFastSwipe )
				{
					fastSwipe = false;
					_fastSwipeTimer = false;
					// A fast swipe needs both a release within _fastSwipeTarget frames (30 by
					// default) and a move of more than FastSwipeThreshold units (100 by default).
					if( _fastSwipeCounter <= _fastSwipeTarget )
					{
						if( Math.Abs(_startPosition.x - _screensContainer.localPosition.x) > FastSwipeThreshold )
						{
							fastSwipe = true;
						}
					}

					if(fastSwipe)
					{
						// A start x greater than the current x means the content moved left, which
						// goes to the next page.
						if (_startPosition.x - _screensContainer.localPosition.x > 0) { NextScreenCommand ();  } else { PrevScreenCommand(); }

					}
					else
					{
               
						_lerp = true;                                               
						_lerp_target = FindClosestFrom(_screensContainer.localPosition);
					}
				}
				else
				{               
					_lerp = true;                                               
					_lerp_target = FindClosestFrom(_screensContainer.localPosition);
				}
			}
        }


		public void OnDrag (PointerEventData eventData)
		{   

			// Dragging cancels any running snap, so the lerp does not pull against the pointer.
			_lerp = false;

			// The begin-drag setup also runs from here on the first drag event of each gesture.
			if( _startDrag )
			{
				OnBeginDrag(eventData);
				_startDrag = false;
			}
		}
	}
}
