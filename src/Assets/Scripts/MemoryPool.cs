using System;
using UnityEngine;

// 유니티 엔진에서 Pool은 오브젝트의 생성과 소멸을 관장하는 개념
// MemoryPool은 미리 메모리에 오브젝트를 만들어두는 개념
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Fixed-size pool: every object is made in Create and none are added later, so NewItem returns
/// null once all slots are active.
/// </summary>
public class MemoryPool: IDisposable, IEnumerable {
	// MemoryPool에서 관리할 정보가 담긴 데이터 형태
	private class Item {
		public bool active;
		public GameObject gameObject;
	}
	
	private Item[] table;
	
	public IEnumerator GetEnumerator() {
		if ( this.table == null ) {
			yield break;
		}
		
		int count = this.table.Length;
		
		for ( int i = 0 ; i < count ; ++i ) {
			Item item = this.table[i];
			
			if ( item.active ) {
				// IEnumerator를 사용한 반복문에서는
				// return보다는 yield return을 사용해서 값을 반환한다.
				yield return item.gameObject;
			}
		}
	} 

	/// <summary>
	/// original must be a GameObject; a component would make the cast yield null and SetActive
	/// throw. Calling Create again destroys the previous pool's objects first.
	/// </summary>
	public void Create( UnityEngine.Object original, int count ) {
		// 메모리 풀 초기화
		this.Dispose();

		// 메모리 풀 생성
		this.table = new Item[count];

		for ( int i = 0 ; i < count ; ++i ) {
			Item item = new Item();
			item.active = false;	// 처음에는 대기 상태
			item.gameObject = GameObject.Instantiate(original) as GameObject;	// 객체 생성
			item.gameObject.SetActive(false);						// 대기 상태이기 때문에 꺼둔다.		

			this.table[i] = item;
		}
	} // public void Create( UnityEngine.Object original, int count )

	// 메모리 풀에서 대기 중인 객체 하나를 반환
	public GameObject NewItem() {
		// Also returns null before Create and after Dispose.
		if ( this.table == null ) {
			return null;
		}

		int count = this.table.Length;

		for ( int i = 0 ; i < count ; ++i ) {
			Item item = this.table[i];

			if ( !item.active ) {
				item.active = true;
				item.gameObject.SetActive(true);

				return item.gameObject;
			}
		}

		return null;
	}// public GameObject NewItem()   

	public void RemoveItem( GameObject gameObject ) {
		// 메모리 풀이 비어 있는 상태에서는 아무런 처리하지 않는다.
		if ( this.table == null || ( gameObject == null ) ) {
			return;
		}

		int count = this.table.Length;

		for ( int i = 0 ; i < count ; ++i ) {
			Item item = this.table[i];

			// Matches by reference, so an object that did not come from this pool is ignored.
			if ( item.gameObject == gameObject ) {
				item.active = false;
				item.gameObject.SetActive(false);
				break;
			}
		}
	} // public void RemoveItem( GameObject gameObject )

	public void ClearItem() {
		// 메모리 풀이 비어 있는 상태에서는 아무런 처리하지 않는다.
		if ( this.table == null ) {
			return;
		}

		int count = this.table.Length;

		for ( int i = 0 ; i < count ; ++i ) {
			Item item = this.table[i];

			if ( (item != null) && (item.active == true) ) {
				item.active = false;
				item.gameObject.SetActive(false);
			}
		}
	} // public void ClearItem()

	public void Dispose() {
		// 메모리 풀이 비어 있는 상태에서는 아무런 처리하지 않는다.
		if ( this.table == null ) {
			return;
		}

		int count = this.table.Length;

		for ( int i = 0 ; i < count ; ++i ) {
			Item item = this.table[i];
			// Destroys active and inactive objects alike, including ones still held by callers of
			// NewItem.
			GameObject.Destroy( item.gameObject );   
		}

		this.table = null;
	} // public void Dispose()
} // public class MemoryPool: IDisposable, IEnumerable
