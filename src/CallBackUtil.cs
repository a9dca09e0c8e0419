/***
 * 回调链
 ***/
public class CallBackUtil {
	//字符串返回
	public delegate void StringCallback(string value);
	//int返回
	public delegate void IntCallBack(int value);
	//简单的回调
	public delegate void SimpleCallBack();
}
