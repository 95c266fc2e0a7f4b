namespace AD{
	/// <summary>
	/// What AdBehaviour and AdStore ask of the ad service; AdmobManager implements it.
	/// </summary>
	public interface AdInterface
	{
		void Cache(AdInfo adinfo);
		void Show(AdInfo adinfo);
		void Hide(AdInfo adinfo);
	}
}
