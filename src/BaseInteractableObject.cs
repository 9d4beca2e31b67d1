using UnityEngine;

public class BaseInteractableObject : MonoBehaviour {

	/// <summary>
	/// return the default boolean value.
	/// </summary>
	public virtual bool CheckOne() 
	{return false;}

	
	/// <summary>
	/// return the default boolean value.
	/// </summary>
	public virtual bool CheckTwo() 
	{return false;}

	
	/// <summary>
	/// return the default boolean value.
	/// </summary>
	public virtual bool CheckThree() 
	{return false;}

	
	/// <summary>
	/// return the default boolean value.
	/// </summary>
	public virtual bool CheckFour() 
	{return false;}

	
	/// <summary>
	/// return the default boolean value.
	/// </summary>
	public virtual bool CheckFive() 
	{return false;}

	
	/// <summary>
	/// return the default boolean value.
	/// </summary>
	public virtual bool CheckSix() 
	{return false;}

	
	/// <summary>
	/// return the default boolean value.
	/// </summary>
	public virtual bool CheckSeven() 
	{return false;}

	
	/// <summary>
	/// return the default boolean value.
	/// </summary>
	public virtual bool CheckEight() 
	{return false;}

	
	/// <summary>
	/// return the default boolean value.
	/// </summary>
	public virtual bool CheckNine() 
	{return false;}

	
	/// <summary>
	/// return the default boolean value.
	/// </summary>
	public virtual bool CheckTen() 
	{return false;}

	
	public virtual void ResultOne()
	{}

	
	public virtual void ResultTwo()
	{}

	
	public virtual void ResultThree()
	{}

	
	public virtual void ResultFour()
	{}

	
	public virtual void ResultFive()
	{}

	
	public virtual void ResultSix()
	{}

	
	public virtual void ResultSeven()
	{}

	
	public virtual void ResultEight()
	{}

	
	public virtual void ResultNine()
	{}

	
	public virtual void ResultTen()
	{}
}
