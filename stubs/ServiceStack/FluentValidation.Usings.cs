// Stand-in for ServiceStack's copy of FluentValidation (part 2 of 2, see FluentValidation.cs): the
// ServiceStack.FluentValidation namespaces handed on to the FluentValidation package. Global usings
// and empty namespaces hold only inside one compilation, so this file is not built into the stub:
// each project whose files import ServiceStack.FluentValidation compiles it (a linked file).
global using static FluentValidation.DefaultValidatorExtensions;
global using static FluentValidation.DefaultValidatorOptions;
global using DefaultValidatorOptions = FluentValidation.DefaultValidatorOptions;
global using CascadeMode = FluentValidation.CascadeMode;
global using EmailValidationMode = FluentValidation.Validators.EmailValidationMode;
global using ValidationFailure = FluentValidation.Results.ValidationFailure;

namespace ServiceStack.FluentValidation.Validators { }

namespace ServiceStack.FluentValidation.Results { }
