/*
 * A named feature with an IsActive flag, which ILegalService extends.
 */
namespace Frame.FeatureConfig
{
	public interface IFeatureModel
	{
		bool IsActive { get; }
		string FeatureName { get; }
	}
}
