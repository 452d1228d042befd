/*
 * Stores a response's raw data and error text and judges success once, in the constructor; the
 * read-only properties expose that fixed verdict.
 */
using UnityEngine;

public class DV_FB_Result {
    protected bool m_IsSucceeded = false;

    private string m_RawData = string.Empty;
    private string m_Error = string.Empty;
	
    public DV_FB_Result(string RawData, string Error){
        // Both tests must pass: data "{}" with a null error succeeds, but empty data without an
        // error fails, as does any data beside an error.
        if (string.IsNullOrEmpty(Error) && !string.IsNullOrEmpty(RawData)){
            m_IsSucceeded = true;
			Debug.Log("DV_Facebook: 데이터 받아 오기 성공");
		}
        m_RawData = RawData;
        m_Error = Error;
		Debug.Log("DV_Facebook m_RawData: " + RawData);
		Debug.Log("DV_Facebook m_Error: " + Error);
    }

    public bool IsSucceeded{
        get
        {
            return m_IsSucceeded;
        }
    }
    public bool IsFailed{
        get
        {
            return !IsSucceeded;
        }
    }

    public string RawData{
        get
        {
            return m_RawData;
        }
    }

    public string Error{
        get
        {
            return m_Error;
        }
    }
}
