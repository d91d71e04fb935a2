// How a post scenario posts: by Ajax, or the whole page as a form.
var PostMode = {Ajax: 0, Page: 1};
