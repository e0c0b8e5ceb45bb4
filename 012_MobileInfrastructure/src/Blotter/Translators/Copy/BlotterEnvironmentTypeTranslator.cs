/*
 * Maps environment text to EnvironmentType: "demo" in any letter case gives Demo, every other
 * value Real.
 */
using Mobile.Domain.Account;

namespace Mobile.Infrastructure.Blotter.Translators.Copy {
    public static class BlotterEnvironmentTypeTranslator {
        private const string Demo = "demo";

        public static EnvironmentType Translate(string environment) =>
            environment.ToLower() == Demo ? EnvironmentType.Demo : EnvironmentType.Real;
    }
}
