/*
 * Zenject installer that binds the JSON math model parser as one shared instance. It binds the
 * given text under id MATH_MODEL_XML only when that text is non-empty.
 */
using Zenject;

namespace Raltero.Slots.MathModel
{
	public class MathModelInstaller : Installer
	{
		private string mathModelXml;

		public MathModelInstaller(string mathModelXml)
		{
			this.mathModelXml = mathModelXml;
		}

		public override void InstallBindings()
		{
			InstallMathModelBindings();
		}

		public void InstallMathModelBindings()
		{
			Container.Bind<IMathModelParser>().To<MathModelJSONParser>().AsSingle();

			if (mathModelXml.Length > 0)
			{
				Container.BindInstance<string>(mathModelXml).WithId("MATH_MODEL_XML");
			}
		}
	}
}
