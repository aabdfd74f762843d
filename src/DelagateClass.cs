using UnityEngine;

/// <summary>
/// This component holds only the delegate type and has no behaviour.
/// </summary>
public class DelagateClass : MonoBehaviour
{
	//이런 형태는 함수를 말해요
	// 콜백 함수가 저 형태로 정리됩니다
	public delegate void CallBackMethod();
}
