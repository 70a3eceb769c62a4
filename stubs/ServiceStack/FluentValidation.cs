// Stand-in for ServiceStack's copy of FluentValidation (part 1 of 2, see FluentValidation.Usings.cs):
// the validators' base class, handed on to the FluentValidation package.
namespace ServiceStack.FluentValidation
{
    public abstract class AbstractValidator<T> : global::FluentValidation.AbstractValidator<T>
    {
        /// <summary>
        /// ServiceStack's copy applies this both within a rule and across rules: Stop ends the
        /// validation at the first failing rule. The package splits it into two settings.
        /// </summary>
        public global::FluentValidation.CascadeMode CascadeMode
        {
            get { return ClassLevelCascadeMode; }
            set
            {
                ClassLevelCascadeMode = value;
                RuleLevelCascadeMode = value;
            }
        }
    }
}
